/*
 * Lists the orders a project content view can sort by: call position, name, user name and
 * category. The first member has the value 0.
 */
namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    public enum ePrjFolderViewControl_SortMode
    {
         Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_CallPosition
        ,Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_Name
        ,Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_UserName
        ,Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_Category
    }
}
