/*
 * Event data that carries the page index a pager is moving to.
 */
using System;


namespace MyControlsNew
{
    /// <summary>
    /// 页代码改變事件
    /// </summary>
    public partial class PageEventArgs : EventArgs
    {
        private int _newPageIndex;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="newPageIndex"></param>
        public PageEventArgs(int newPageIndex)
        {
            this._newPageIndex = newPageIndex;
            // The same index is also copied into _value.
            this._value = newPageIndex;
        }

        /// <summary>
        /// 新页索引
        /// </summary>
        public int NewPageIndex
        {
            get
            {
                return this._newPageIndex;
            }
        }
    }
}
