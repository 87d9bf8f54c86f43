/*
 * Read-only event data that wraps a SortCondition. Its constructor is internal, so only this
 * assembly can create sort events with it.
 */
using System;
using DataProvider;

namespace MyControlsNew
{
    /// <summary>
    /// 検索一覧のソート用のイベントパラメータを表す
    /// </summary>
    public class SortEventArgs: EventArgs
    {
        private SortCondition _sortCondition;

        internal SortEventArgs(SortCondition sortCondition)
        {
            this._sortCondition = sortCondition;
        }

        /// <summary>
        /// ソート条件
        /// </summary>
        public SortCondition SortCondition
        {
            get
            {
                return this._sortCondition;
            }
        }
    }
}
