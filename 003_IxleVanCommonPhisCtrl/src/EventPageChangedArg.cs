/*
 * Event data type carrying no values beyond those of EventArgs.
 */
namespace IxleVan.Common.PhisCtrl
{
    using System;

    public class EventPageChangedArg : EventArgs
    {
        public EventPageChangedArg()
        {
        }
    }
}
