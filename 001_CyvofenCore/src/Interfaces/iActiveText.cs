/*
 * Contract of an editable text drawn on the canvas, owned by an iHasActiveTexts. It keeps current
 * and original values of both its text and its show trigger, a layout string, read-only and
 * fixed-position flags, and a WPF FormattedText used for drawing.
 */
using System;
using System.Windows.Media;


namespace Cyvofen.Core.Interfaces
{
    public interface iActiveText:iPositionItem, iBindItem, iStatusItem, iDataItem
    {
        #region Methoden
        #endregion
        #region Attribute
        bool FixPosition { get; set; }
        FormattedText FormattedText { get; set; }
        string ID { get; set; }
        String Layout { get; set; }
        iHasActiveTexts MyOwner { get; }
        Boolean ReadOnly { get; set; }
        Boolean ShowTrigger { get; set; }
        String ShowTrigger_Source { get; set; }
        String ShowTriggerOriginal { get; set; }
        String Text { get; set; }
        String Text_Original { get; set; }

        #endregion
    }
}
