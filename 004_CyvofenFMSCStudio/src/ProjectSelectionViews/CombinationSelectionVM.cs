using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Message;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.FMSCStudio.ProjectSelectionViews
{
    public class CombinationSelectionVM  : IProjectSelectionViewModel
    {
        public string WindowCaption { get; private set; }
        public string ButtonConfirmCaption { get; private set; }
        public string WindowMessage { get; private set; }
        public string ColHeader { get; private set; }
        public string HelpTopic { get; private set; }
        public bool HelpEnabled { get; private set; }
        public List<IProjectCore> ProjectList { get; private set; }
        public IProjectCore SelectedProject { get; set; }

        protected ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 227);

        public CombinationSelectionVM(iMessages messages, List<ICombinationCore> combinations, string helpTopic)
        {
            if (combinations == null || combinations.Count() == 0)
                { throw new FE_ErrorException(new Error(_EC, 1, 1)); }


            WindowMessage = messages.Get("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject");
            WindowCaption = messages.Get("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject");
            ButtonConfirmCaption = messages.Get("Cyvofen_Id_Gui_ProjectSelectionViews_Button_Export");
            ColHeader = messages.Get("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject");
            ColHeader = ColHeader.PadRight(40);

            if (helpTopic != null)
            {
                HelpTopic = helpTopic;
                HelpEnabled = true;
            }
            else
            {
                HelpEnabled = false;
            }

            
            ProjectList = new List<IProjectCore>();
            foreach (var item in combinations)
            {
                ProjectList.Add(item);
            }

            SelectedProject = ProjectList[0];
        }

        #region TEST
#if TEST
        [NUnit.Framework.TestFixture]
        class Test_CombinationSelectionVM
        {
            MessageStub MsgStub;

            [NUnit.Framework.Test]
            public void Test_Constructor()
            {
                MsgStub = new MessageStub();
                MsgStub.IdAndMsgPairs = new List<KeyValuePair<string, string>>();
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject", "Bitte Kombination auswählen..."));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject", "Liste der Kombinationen"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject", "Name der Kombination"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_Button_Export", "Export"));

                string message = MsgStub.Get("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject");
                string caption = MsgStub.Get("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject");
                string confirmCaption = MsgStub.Get("Cyvofen_Id_Gui_ProjectSelectionViews_Button_Export");
                


                List<ICombinationCore> lstPrj = new List<ICombinationCore>();
                lstPrj.Add(new CombinationProjectStub());
                lstPrj.Add(new CombinationProjectStub());
                lstPrj.Add(new CombinationProjectStub());

                var stub = (CombinationProjectStub)lstPrj[0];

               CombinationSelectionVM vm =  new CombinationSelectionVM(MsgStub, lstPrj, null);

               NUnit.Framework.Assert.AreEqual(message, vm.WindowMessage);
               NUnit.Framework.Assert.AreEqual(caption, vm.WindowCaption);
               NUnit.Framework.Assert.AreEqual(confirmCaption, vm.ButtonConfirmCaption);

               NUnit.Framework.Assert.IsNotNull(vm.ProjectList);
               NUnit.Framework.Assert.AreEqual(lstPrj, vm.ProjectList);
               NUnit.Framework.Assert.AreEqual(lstPrj.Count, vm.ProjectList.Count);
               NUnit.Framework.Assert.AreEqual(lstPrj[0], vm.SelectedProject);

            }

            [NUnit.Framework.Test]
            public void Test_Constructor_Empty_List()
            {
                try
                {
                    MsgStub = new MessageStub();
                    MsgStub.IdAndMsgPairs = new List<KeyValuePair<string, string>>();
                    MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject", "Bitte Kombination auswählen..."));
                    MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject", "Liste der Kombinationen"));
                    MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject", "Name der Kombination"));
                    MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_Button_Export", "Export"));

                    List<ICombinationCore> lstPrj = new List<ICombinationCore>();

                    new CombinationSelectionVM(MsgStub, lstPrj, null);
                    NUnit.Framework.Assert.Fail("FE_ErrorException erwartet: Parameter combi_list ist null oder leer");
                }
                catch (Exception e)
                {
                    FE_ErrorException fe = e as FE_ErrorException;
                    ErrorTestFramework.TestError(fe, new Error(1, 1, 227));
                }
            }

            class CombinationProjectStub : CombinationProjectStubTemplateEmpty
            {
            }

            class MessageStub : MessagesStubTemplate
            {
            }
        }
#endif
        #endregion
    }
}
