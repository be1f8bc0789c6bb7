/*
 * Reports which of three message box buttons was chosen, with 0 meaning none.
 */
using System.Windows;


namespace Cyvofen.FMSCStudio.EingabeFenster.MessageBoxes
{
    public enum MessageBox3ButtonsResult
    {
        Nothing_Selected = 0,
        Button1 = 1,
        Button2 = 2,
        Button3 = 3
    }
}
