using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Cyvofen.Core.Message
{
    /// <summary>
    /// Base Class for all UI-WindowForms
    /// 
    /// supports process of multiplelanguages
    /// Classes are automatically displayed in the correct language.
    /// </summary>
    public class AutoMessageForm : Form
    {
        /// <summary>
        /// Recursively replaces texts of controls, menu items and tool strip items whose Name
        /// matches the id pattern. It descends through menu strips, drop-down items, tool strips
        /// and child controls.
        /// </summary>
        protected void setText(Object obj, Messages msg)
        {
            //Textreplacements: All objects that have IDs beginning with "Cyvofen_Id_" followed by letters, numbers or "_".
            //These objects got automatically assigned the correct message.
            string re_idspezifische_zeichen="^Cyvofen_Id_[a-zA-Z0-9_]{1,}[a-zA-Z0-9]$";

            // Stays null for objects that are none of the handled types, which ends the recursion
            // at that branch.
            System.Windows.Forms.Layout.ArrangedElementCollection controls = null;
            string idName;
            // MenuStrip is tested before Control because it derives from Control, and its Items
            // must be walked rather than Controls.
            if (obj is MenuStrip)
            {
                MenuStrip cast = (MenuStrip)obj;
                controls = cast.Items;

                idName = cast.Name;
                if (Regex.IsMatch(idName, re_idspezifische_zeichen))
                    cast.Text = msg.Get(idName);
            }
            else if (obj is ToolStripItem)
            {
                ToolStripItem cast = (ToolStripItem)obj;
                idName = cast.Name;
                if (Regex.IsMatch(idName, re_idspezifische_zeichen))
                    cast.Text = msg.Get(idName);
                // Only drop-down items have children; plain tool strip items are leaves.
                if (obj is ToolStripDropDownItem)
                    controls = ((ToolStripDropDownItem)obj).DropDownItems;
            }
            else if (obj is Control)
            {
                Control cast = (Control)obj;
                idName = cast.Name;
                if (Regex.IsMatch(idName, re_idspezifische_zeichen))
                    cast.Text = msg.Get(idName);
                // A ToolStrip keeps its entries in Items and not in Controls, so Controls would
                // miss them.
                if (obj is ToolStrip)
                    controls = ((ToolStrip)obj).Items;
                else
                    controls = cast.Controls;
            }
            if (controls!=null)
                foreach (object o in controls)
                    setText(o, msg);
        }
    }

}
