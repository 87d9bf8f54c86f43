/*
 * Carries the requested zero-based page index from the pager to PageIndexChanging handlers, boxed
 * as an object in Value.
 */
using System;

namespace MyControlsNew
{
    /// <summary>
    /// Page事件参数
    /// </summary>
    public partial class PageEventArgs : EventArgs
    {
        private object _value = 0;

        public object Value
        {
            get { return this._value; }
        }

    }


}
