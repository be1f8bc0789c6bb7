/*
 * Provides the WPF dialog in which a user chooses a password protection level, enters a
 * full-access password and an optional read-only password, and writes the choices into a
 * PasswortSchutzModul when OK is clicked. The constructor fills the level combo box from
 * protectionLevelDict and copies the module's state into the controls. For each password already
 * stored, it shows a 21-star placeholder that means "keep the stored password". The focus
 * handlers, the key handler and the two restore flags together decide whether an emptied box gets
 * that placeholder back. Every level, checkbox or text change re-runs verifyPasswordRules to
 * enable or disable OK. A nested NUnit fixture drives a real window through its controls and
 * checks the resulting enabled and checked states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Modules.Security;

namespace Cyvofen.Fmsc.Modules.Security
{
    /// <summary>
    /// Interaction logic for PasswordSettingGui.xaml
    /// </summary>
    public partial class PasswordSettingGui
    {
        /// <summary>
        /// Error source for the constructor's exceptions. It reads the static errStream, which is
        /// initialized before any instance field initializer runs.
        /// </summary>
        private readonly ErrorConfig thisClassErrorConfig = new ErrorConfig(errStream, "CallaTia", 164);

        /// <summary>
        /// Module edited in place on OK. The caller sees the changes through its own reference, as
        /// the ButtonOk test checks on pswModul after the click.
        /// </summary>
        private PasswortSchutzModul _PasswordProtectionModule;
        /// <summary>
        /// Type instantiated afresh on every help click, so it must have a parameterless
        /// constructor and implement IHelpManager.
        /// </summary>
        private Type _HelpType;
        
        public PasswordSettingGui(PasswortSchutzModul psm, Type helpType)
        {
            // Must run first, because every following line reads or writes controls declared in
            // the XAML part of this class.
            InitializeComponent();

            // Messages.Global is checked before psm, and the second argument to Error tells the
            // two failures apart (1 for missing messages, 2 for a missing module).
            if (Messages.Global == null) throw new FE_NullPointerException(new Error(thisClassErrorConfig, 1, 1));
            if (psm == null) throw new FE_NullPointerException(new Error(thisClassErrorConfig, 2, 1));

            _PasswordProtectionModule = psm;
            _HelpType = helpType;

            AutoMessageWpfWindow.SetText(this, Messages.Global);

            // The limit of 20 matches the upper bound in verifyPasswordLength, so the user cannot
            // type a password that the length check would reject as too long.
            TextBoxPasswordFullAccess.MaxLength = 20;
            TextBoxPasswordReadOnly.MaxLength = 20;

            // One above the MaxLength of 20, so no typed text can reach this length.
            // verifyPasswordRules and verifyPasswordLength use this to tell the placeholder apart
            // from real input.
            _HiddenPasswordLenght = 21;

            // The dictionary must exist before the loop, because setting SelectedIndex below
            // raises SelectionChanged immediately, and that handler reads protectionLevelDict.
            createProtectionLevelDict();
            for (int i = 0; i < protectionLevelDict.Count; i++)
            {
                // ElementAt(i) relies on the dictionary enumerating in the order of the Add calls
                // in createProtectionLevelDict, so item i is labelled for level i.
                ComboBoxProtectionLevel.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = Messages.Global.Get(protectionLevelDict.ElementAt(i).Key) });
                // Selects the item whose index equals the module's level number. For example, a
                // module at Level_2 gives 2, so item 2 is selected, as Test2 expects. A level
                // outside 0..3 leaves nothing selected.
                if ((int)_PasswordProtectionModule.ProtectionLevel == i)
                {
                    ComboBoxProtectionLevel.SelectedIndex = i;
                }
            }

            // Runs after the selection, so the checkbox values set here override what the Level_0
            // branch of the selection handler may have set. Checking the read-only box raises its
            // Checked handler, which enables the read-only text box and disables OK.
            CheckBoxAllowPasswordReadOnly.IsChecked = _PasswordProtectionModule.IsReadOnlyPasswordSet;
            CheckBoxAllowAlwaysDebugging.IsChecked = _PasswordProtectionModule.EnableDebug;

            // The placeholder and the one-shot key handler are set up only for a password the
            // module already holds. The restore flag makes an emptied box show the placeholder
            // again when it loses focus.
            if(_PasswordProtectionModule.IsFullPasswordSet == true)
            {
                _RestoreHiddenFullPW = true;
                TextBoxPasswordFullAccess.KeyDown += TextBoxPassword_KeyDown;
                TextBoxPasswordFullAccess.Text = new String('*', _HiddenPasswordLenght);
            }

            if(_PasswordProtectionModule.IsReadOnlyPasswordSet == true)
            {
                _RestoreHiddenReadOnlyPW = true;
                TextBoxPasswordReadOnly.KeyDown += TextBoxPassword_KeyDown;
                TextBoxPasswordReadOnly.Text = new String('*', _HiddenPasswordLenght);
            }

            // Abort stays usable in every state, including when the password rules keep OK
            // disabled.
            ButtonAbort.IsEnabled = true;
        } // PasswordSettingGui()

        /// <summary>
        /// True while the full-access box should get the placeholder back when it is left empty. It
        /// is cleared by the first key press in that box or by choosing level 0.
        /// </summary>
        private bool _RestoreHiddenFullPW = false;
        private bool _RestoreHiddenReadOnlyPW = false;
        /// <summary>
        /// Set once in the constructor to 21. It serves both as the placeholder length and as the
        /// marker of "unchanged" in the rule checks.
        /// </summary>
        private int _HiddenPasswordLenght;
        
        /// <summary>
        /// Gaining focus always empties the box, which discards the placeholder and also any text
        /// typed earlier. Losing focus restores the placeholder only if the box is empty and no key
        /// was pressed. For example, tabbing in and straight out brings back 21 stars, but pressing
        /// a key and then deleting everything leaves the box empty.
        /// </summary>
        private void TextBox_Full_IsKeyboardFocusedChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                TextBoxPasswordFullAccess.Text = String.Empty;
            }
            else
            {
                if ((TextBoxPasswordFullAccess.Text == String.Empty) && (_RestoreHiddenFullPW == true))
                {
                    TextBoxPasswordFullAccess.Text = new String('*', _HiddenPasswordLenght);
                }
            }
        }

        /// <summary>
        /// Same placeholder logic as the full-access handler, driven by _RestoreHiddenReadOnlyPW.
        /// </summary>
        private void TextBox_ReadOnly_IsKeyboardFocusedChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                TextBoxPasswordReadOnly.Text = String.Empty;
            }
            else
            {
                if ((TextBoxPasswordReadOnly.Text == String.Empty) && (_RestoreHiddenReadOnlyPW == true))
                {
                    TextBoxPasswordReadOnly.Text = new String('*', _HiddenPasswordLenght);
                }
            }
        }

        private void ComboBoxProtectionLevel_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The sender is cast rather than using ComboBoxProtectionLevel directly; any other
            // sender type is ignored.
            System.Windows.Controls.ComboBox cb = sender as System.Windows.Controls.ComboBox;
            if (cb != null)
            {
                PasswortProtectionLevel ppl;
                // Converts the index by parsing its decimal text as the enum value; for example,
                // index 3 gives "3", which gives Level_3. The result of TryParse is not checked.
                Enum.TryParse(cb.SelectedIndex.ToString(), out ppl);
                // Uses the enum value as a position in the dictionary, so level n shows the
                // description id added n-th in createProtectionLevelDict.
                string temp = protectionLevelDict.ElementAt((int)ppl).Value;
                string textBlockText = Messages.Global.Get(temp);
                TextBlockProtectionLevel.Text = textBlockText;

                if (ppl != PasswortProtectionLevel.Level_0)
                {
                    // Only the full-access box and the two checkboxes are enabled here. The
                    // read-only text box is enabled only through the read-only checkbox handlers.
                    TextBoxPasswordFullAccess.IsEnabled = true;
                    CheckBoxAllowPasswordReadOnly.IsEnabled = true;
                    CheckBoxAllowAlwaysDebugging.IsEnabled = true;

                    // OK follows the password rules, so switching between two non-zero levels
                    // keeps OK disabled while the passwords are invalid.
                    ButtonOk.IsEnabled = verifyPasswordRules(); ;
                }
                else
                {
                    // Level 0 uses no passwords. The restore flags are cleared first, so a focus
                    // loss caused by disabling or emptying the boxes does not bring the
                    // placeholder back.
                    _RestoreHiddenFullPW = false;
                    _RestoreHiddenReadOnlyPW = false;

                    TextBoxPasswordFullAccess.IsEnabled = false;
                    TextBoxPasswordFullAccess.Text = String.Empty;
                    CheckBoxAllowPasswordReadOnly.IsEnabled = false;
                    CheckBoxAllowPasswordReadOnly.IsChecked = false;
                    TextBoxPasswordReadOnly.IsEnabled = false;
                    TextBoxPasswordReadOnly.Text = String.Empty;
                    CheckBoxAllowAlwaysDebugging.IsEnabled = false;
                    // At level 0, debugging is forced on and the user cannot change it.
                    CheckBoxAllowAlwaysDebugging.IsChecked = true;

                    ButtonOk.IsEnabled = true;
                }
            }
        }

        private void CheckBoxAllowPasswordReadOnly_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxPasswordReadOnly.IsEnabled = true;
            // Disables OK right after the box is checked. OK is enabled again only when a later
            // text change reruns verifyPasswordRules.
            ButtonOk.IsEnabled = false;
        }

        private void CheckBoxAllowPasswordReadOnly_UnChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unchecking clears the read-only entry. verifyPasswordRules then treats the read-only
            // side as satisfied, so OK depends only on the full-access password.
            TextBoxPasswordReadOnly.IsEnabled = false;
            TextBoxPasswordReadOnly.Text = String.Empty;

            ButtonOk.IsEnabled = verifyPasswordRules();
        }

        private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PasswortProtectionLevel ppl;
            // Reads the level the same way as the selection handler. A log entry is written on
            // every OK click, even if the level did not change.
            Enum.TryParse(ComboBoxProtectionLevel.SelectedIndex.ToString(), out ppl);
            Cyvofen.Core.Logging.Log.Global.Add(this, "Password protection level changed", Cyvofen.Core.Logging.LoggingLevel.USER_ACTIONS);

            if (ppl != PasswortProtectionLevel.Level_0)
            {
                // The 21-star placeholder fails this length check, so the module keeps its stored
                // full password when the user has not typed a new one. A too-short entry is
                // silently skipped the same way.
                if (verifyPasswordLength(TextBoxPasswordFullAccess.Text))
                {
                    _PasswordProtectionModule.SetPassword(TextBoxPasswordFullAccess.Text);
                }

                // A checked box sets the read-only password only if the entry has a valid length.
                // An unchecked box removes any stored read-only password.
                if (CheckBoxAllowPasswordReadOnly.IsChecked == true)
                {
                    if (verifyPasswordLength(TextBoxPasswordReadOnly.Text))
                    {
                        _PasswordProtectionModule.SetReadOnlyPassword(TextBoxPasswordReadOnly.Text);
                    }
                }
                else
                {
                    if(_PasswordProtectionModule.IsReadOnlyPasswordSet == true)
                    {
                        _PasswordProtectionModule.ResetReadOnlyPassword();
                    }
                }

                _PasswordProtectionModule.ProtectionLevel = ppl;

                // IsChecked.Value assumes a two-state checkbox whose value is never null.
                _PasswordProtectionModule.EnableDebug = CheckBoxAllowAlwaysDebugging.IsChecked.Value;
            }
            else
            {
                // Level 0 hands everything to the module's Reset, and the password boxes and the
                // debug checkbox are not read.
                _PasswordProtectionModule.Reset();
            }

            Close();
        }

        private void ButtonAbort_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes without writing anything, so all edits made in the dialog are dropped and the
            // module is left unchanged.
            Close();
        }

        private void ButtonHelp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The help object is created on each click from the type passed to the constructor.
            // "ProjectPasswords" is the topic key handed to it.
            IHelpManager helper = (IHelpManager)Activator.CreateInstance(_HelpType);
            helper.ShowHelp("ProjectPasswords");
        }

        private void TextBoxPassword_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Every edit in either password box re-evaluates the rules, including programmatic
            // Text changes made by the constructor, the handlers and the tests.
            ButtonOk.IsEnabled = verifyPasswordRules();
        }

        /// <summary>
        /// Attached only in the constructor to boxes that show a stored-password placeholder. On
        /// the first key press it clears that box's restore flag and detaches itself, so later keys
        /// do nothing here and an emptied box stays empty.
        /// </summary>
        private void TextBoxPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            System.Windows.Controls.TextBox tb = sender as System.Windows.Controls.TextBox;
            if (tb != null)
            {
                if (tb == TextBoxPasswordFullAccess)
                {
                    _RestoreHiddenFullPW = false;
                    TextBoxPasswordFullAccess.KeyDown -= TextBoxPassword_KeyDown;
                }

                if (tb == TextBoxPasswordReadOnly)
                {
                    _RestoreHiddenReadOnlyPW = false;
                    TextBoxPasswordReadOnly.KeyDown -= TextBoxPassword_KeyDown;
                }
            }
        }

        /// <summary>
        /// Builds four pairs of label id to description id, where the position of each pair equals
        /// the level number. Add throws on a duplicate key, so the four label ids must stay
        /// distinct.
        /// </summary>
        private void createProtectionLevelDict()
        {
            protectionLevelDict = new Dictionary<string, string>();
            protectionLevelDict.Add(MessageIds.Label.ProtectionLevel_0, MessageIds.Description.ProtectionLevel_0);
            protectionLevelDict.Add(MessageIds.Label.ProtectionLevel_1, MessageIds.Description.ProtectionLevel_1);
            protectionLevelDict.Add(MessageIds.Label.ProtectionLevel_2, MessageIds.Description.ProtectionLevel_2);
            protectionLevelDict.Add(MessageIds.Label.ProtectionLevel_3, MessageIds.Description.ProtectionLevel_3);
        }

        private bool verifyPasswordRules()
        {
            string fullPW = TextBoxPasswordFullAccess.Text;
            bool checkFullPw = false;

            string readOnlyPW = TextBoxPasswordReadOnly.Text;
            bool checkReadOnlyPW = false;

            // The full-access entry is valid if it has 6 to 20 characters and does not match the
            // stored read-only password, or if it is the 21-character placeholder. For example,
            // "12" fails and "FirstPassword" (13 characters) passes.
            checkFullPw = ((verifyPasswordLength(fullPW) == true) && (_PasswordProtectionModule.VerifyReadOnlyPassword(fullPW) == false))
                       || (fullPW.Length == _HiddenPasswordLenght);

            // With the read-only box unchecked, the read-only side always passes, whatever text
            // the read-only box still holds.
            if (CheckBoxAllowPasswordReadOnly.IsChecked.Value == true)
            {
                // Mirrors the full-access check: the read-only entry must not match the stored
                // full-access password.
                checkReadOnlyPW = ((verifyPasswordLength(readOnlyPW) == true) && (_PasswordProtectionModule.VerifyPassword(readOnlyPW) == false))
                               || (readOnlyPW.Length == _HiddenPasswordLenght);
            }
            else
            {
                checkReadOnlyPW = true;
            }

            if (checkFullPw == true)
            {
                if (checkReadOnlyPW == true)
                {
                    // The equality check is skipped when either side is a placeholder, because two
                    // placeholders are identical strings yet stand for two different stored
                    // passwords. For example, "SamePassword" in both boxes gives false, while
                    // "FirstPassword" and "SecondPassword" give true.
                    if ((fullPW != readOnlyPW)
                     || (fullPW.Length == _HiddenPasswordLenght)
                     || (readOnlyPW.Length == _HiddenPasswordLenght))
                    { // Zweiter hinzugefügter Prüfschritt: Stell sicher das das bestehende PW nicht geändert wird

                        return true;
                    }
                } 
            }
            return false;
        }

        /// <summary>
        /// Keys are label message ids and values are description message ids, filled by
        /// createProtectionLevelDict before first use.
        /// </summary>
        private Dictionary<string, string> protectionLevelDict;

        private bool verifyPasswordLength(string password)
        {
            // The bounds are inclusive: "Master" (6 characters) passes, "12345" fails, and the
            // 21-character placeholder fails.
            if ((password.Length >= 6) && (password.Length <= 20))
            {
                return true;
            }

            return false;
        }

        #region Test
        /// <summary>
        /// Nested fixture that builds real windows and drives them by setting control properties
        /// and raising click events. The tests are marked STAThread because WPF controls must be
        /// created on an STA thread.
        /// </summary>
        [NUnit.Framework.TestFixture]
        private class PasswordSettingGuiTest
        {
            /// <summary>
            /// Discards every log entry. It is installed in the ButtonOk test because an OK click
            /// writes to Log.Global.
            /// </summary>
            private class logStub : Cyvofen.Core.Logging.LogStubTemplate
            {
                public override void Add(object sender, string message, Cyvofen.Core.Logging.LoggingLevel level)
                {

                }
            }

            /// <summary>
            /// Holds the four labels in level order followed by the four descriptions, so indexes
            /// 0..3 match combo box positions.
            /// </summary>
            private List<KeyValuePair<string, string>> _IdAndMsgPairs;
            private MessagesStubTemplate _Messages;

            void generateFakeIdAndMessagePairs()
            {
                _IdAndMsgPairs = new List<KeyValuePair<string, string>>();

                _IdAndMsgPairs.Add(new KeyValuePair<string, string>(MessageIds.Label.ProtectionLevel_0, "Label-0"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>(MessageIds.Label.ProtectionLevel_1, "Label-1"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>(MessageIds.Label.ProtectionLevel_2, "Label-2"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>(MessageIds.Label.ProtectionLevel_3, "Label-3"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>(MessageIds.Description.ProtectionLevel_0, "Description-0"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>(MessageIds.Description.ProtectionLevel_1, "Description-1"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>(MessageIds.Description.ProtectionLevel_2, "Description-2"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>(MessageIds.Description.ProtectionLevel_3, "Description-3"));
            }

            /// <summary>
            /// Before each test, installs a fresh message stub as Messages.Global, which the
            /// constructor requires to be non-null. The tests then search the stub's
            /// AbgefragteMsgIds for the ids that were requested.
            /// </summary>
            [NUnit.Framework.SetUp]
            public void InitCalledBeforeEachTestMethod()
            {
                generateFakeIdAndMessagePairs();
                _Messages = new MessagesStubTemplate(_IdAndMsgPairs);
                Messages.Global = _Messages;
            }

            /// <summary>
            /// Uses a module in its initial state. It checks one ComboBoxItem per enum name with
            /// labels in level order, index 0 selected with its description shown, and MaxLength 20
            /// on both boxes.
            /// </summary>
            [NUnit.Framework.Test]
            [STAThread]
            public void Test_PasswordSettingGui_Constructor()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                PasswordSettingGui cut = new PasswordSettingGui(psm, null);

                NUnit.Framework.Assert.AreEqual(Enum.GetNames(typeof(PasswortProtectionLevel)).Length,
                    cut.ComboBoxProtectionLevel.Items.Count,
                    "Die ComboBox enthält zuwenige / zuviele Einträge");

                NUnit.Framework.CollectionAssert.AllItemsAreInstancesOfType(cut.ComboBoxProtectionLevel.Items, 
                    typeof(System.Windows.Controls.ComboBoxItem), 
                    "Ein oder mehrere Einträge in der ComboBox sind nicht vom Typ-ComboBoxItem");

                // Indexes _IdAndMsgPairs by level, which only lines up while the enum has as many
                // names as there are label pairs.
                for (int i = 0; i < Enum.GetNames(typeof(PasswortProtectionLevel)).Length; i++)
                {
                    NUnit.Framework.Assert.Contains(_IdAndMsgPairs[i].Key, _Messages.AbgefragteMsgIds,
                        "Es wurde nie eine Message mit dieser MessageId abgefragt");

                    NUnit.Framework.Assert.AreEqual(_IdAndMsgPairs[i].Value, ((System.Windows.Controls.ComboBoxItem)cut.ComboBoxProtectionLevel.Items[i]).Content,
                        "Das ComboBoxItem mit diesem Index weißt einen falschen Inhalt auf");
                }

                NUnit.Framework.Assert.AreEqual(0, cut.ComboBoxProtectionLevel.SelectedIndex,
                    "ComboBoxProtectionLevel.SelectedIndex muss 0 (Null) liefern");

                    NUnit.Framework.Assert.Contains(MessageIds.Description.ProtectionLevel_0, _Messages.AbgefragteMsgIds,
                        "Es wurde nie eine Message mit dieser MessageId abgefragt");

                    string curProtectionLevelDescription = _IdAndMsgPairs.First(kvp => kvp.Key == MessageIds.Description.ProtectionLevel_0).Value;
                    NUnit.Framework.Assert.AreEqual(curProtectionLevelDescription, cut.TextBlockProtectionLevel.Text,
                        "Es wurde eine falsche Message in den TextBlock eingetragen");

                NUnit.Framework.Assert.AreEqual(20, cut.TextBoxPasswordFullAccess.MaxLength,
                    "TextBoxPasswordFullAccess.MaxLength liefert einen falschen Wert");

                NUnit.Framework.Assert.AreEqual(20, cut.TextBoxPasswordReadOnly.MaxLength, 
                    "TextBoxPasswordReadOnly.MaxLength liefert einen falschen Wert");

                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);
            }

            /// <summary>
            /// Uses a module with both passwords at Level_2. It expects index 2, the level-2
            /// description, and the placeholder in both password boxes.
            /// </summary>
            [NUnit.Framework.Test]
            [STAThread]
            public void Test2_PasswordSettingGui_Constructor()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                psm.SetPassword("Master");
                psm.ProtectionLevel = PasswortProtectionLevel.Level_2;
                psm.SetReadOnlyPassword("Service");
                psm.EnableDebug = false;

                PasswordSettingGui cut = new PasswordSettingGui(psm, null);

                NUnit.Framework.Assert.AreEqual(2, cut.ComboBoxProtectionLevel.SelectedIndex,
                    "ComboBoxProtectionLevel.SelectedIndex muss 2 liefern");

                    NUnit.Framework.Assert.Contains(MessageIds.Description.ProtectionLevel_2, _Messages.AbgefragteMsgIds,
                        "Es wurde nie eine Message mit dieser MessageId abgefragt");

                    string curProtectionLevelDescription = _IdAndMsgPairs.First(kvp => kvp.Key == MessageIds.Description.ProtectionLevel_2).Value;
                    NUnit.Framework.Assert.AreEqual(curProtectionLevelDescription, cut.TextBlockProtectionLevel.Text,
                        "Es wurde eine falsche Message in den TextBlock eingetragen");

                // Must match the _HiddenPasswordLenght of 21 set in the constructor.
                string hiddenPW = new string('*', 21);

                NUnit.Framework.Assert.AreEqual(hiddenPW, cut.TextBoxPasswordFullAccess.Text,
                    "Falscher Text für Hidden PW");

                NUnit.Framework.Assert.AreEqual(hiddenPW, cut.TextBoxPasswordReadOnly.Text,
                    "Falscher Text für Hidden PW");

                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);
            }

            /// <summary>
            /// Steps the level from 3 down to 0, checking the description and the shared control
            /// states after each change. The final step to 0 exercises the clearing branch.
            /// </summary>
            [NUnit.Framework.Test]
            [STAThread]
            public void Test_PasswordSettingGui_PasswordProtectionLevelChanged()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                PasswordSettingGui cut = new PasswordSettingGui(psm, null);

                cut.ComboBoxProtectionLevel.SelectedIndex = 3;

                    NUnit.Framework.Assert.Contains(MessageIds.Description.ProtectionLevel_3, _Messages.AbgefragteMsgIds,
                        "Es wurde nie eine Message mit dieser MessageId abgefragt");

                    string curProtectionLevelDescription = _IdAndMsgPairs.First(kvp => kvp.Key == MessageIds.Description.ProtectionLevel_3).Value;

                    NUnit.Framework.Assert.AreEqual(curProtectionLevelDescription, cut.TextBlockProtectionLevel.Text,
                        "Es wurde eine falsche Message in den TextBlock eingetragen");

                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                cut.ComboBoxProtectionLevel.SelectedIndex = 2;

                    NUnit.Framework.Assert.Contains(MessageIds.Description.ProtectionLevel_2, _Messages.AbgefragteMsgIds,
                        "Es wurde nie eine Message mit dieser MessageId abgefragt");

                    curProtectionLevelDescription = _IdAndMsgPairs.First(kvp => kvp.Key == MessageIds.Description.ProtectionLevel_2).Value;

                    NUnit.Framework.Assert.AreEqual(curProtectionLevelDescription, cut.TextBlockProtectionLevel.Text,
                        "Es wurde eine falsche Message in den TextBlock eingetragen");

                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                cut.ComboBoxProtectionLevel.SelectedIndex = 1;

                    NUnit.Framework.Assert.Contains(MessageIds.Description.ProtectionLevel_1, _Messages.AbgefragteMsgIds,
                        "Es wurde nie eine Message mit dieser MessageId abgefragt");

                    curProtectionLevelDescription = _IdAndMsgPairs.First(kvp => kvp.Key == MessageIds.Description.ProtectionLevel_1).Value;

                    NUnit.Framework.Assert.AreEqual(curProtectionLevelDescription, cut.TextBlockProtectionLevel.Text,
                        "Es wurde eine falsche Message in den TextBlock eingetragen");

                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                cut.ComboBoxProtectionLevel.SelectedIndex = 0;

                    NUnit.Framework.Assert.Contains(MessageIds.Description.ProtectionLevel_0, _Messages.AbgefragteMsgIds,
                        "Es wurde nie eine Message mit dieser MessageId abgefragt");

                    curProtectionLevelDescription = _IdAndMsgPairs.First(kvp => kvp.Key == MessageIds.Description.ProtectionLevel_0).Value;

                    NUnit.Framework.Assert.AreEqual(curProtectionLevelDescription, cut.TextBlockProtectionLevel.Text,
                        "Es wurde eine falsche Message in den TextBlock eingetragen");

                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);
            }

            /// <summary>
            /// With a valid 11-character full password at level 1, checking the read-only box
            /// leaves its text empty. The shared assertions therefore expect OK to be disabled, and
            /// unchecking expects OK to be enabled again.
            /// </summary>
            [NUnit.Framework.Test]
            [STAThread]
            public void Test_PasswordSettingGui_EnablePasswordReadOnlyChanged()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                PasswordSettingGui cut = new PasswordSettingGui(psm, null);

                cut.ComboBoxProtectionLevel.SelectedIndex = 1;
                cut.TextBoxPasswordFullAccess.Text = "Password-RW";

                cut.CheckBoxAllowPasswordReadOnly.IsChecked = false;

                    assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                cut.CheckBoxAllowPasswordReadOnly.IsChecked = true;

                    assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                cut.CheckBoxAllowPasswordReadOnly.IsChecked = false;

                    assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);
            }

            /// <summary>
            /// Each block sets the level, the full password, the checkbox and the read-only text,
            /// then checks OK. For example, "SomeValidPassword" (17 characters) with "123" expects
            /// OK disabled because the read-only entry is too short.
            /// </summary>
            [NUnit.Framework.Test]
            [STAThread]
            public void Test_PasswordSettingGui_PasswordsChanged()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                PasswordSettingGui cut = new PasswordSettingGui(psm, null);

                cut.ComboBoxProtectionLevel.SelectedIndex = 1;
                cut.TextBoxPasswordFullAccess.Text = "1"; //too short
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = true;
                cut.TextBoxPasswordReadOnly.Text = String.Empty;
                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                cut.ComboBoxProtectionLevel.SelectedIndex = 2;
                cut.TextBoxPasswordFullAccess.Text = "12"; //sill too short
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = true;
                cut.TextBoxPasswordReadOnly.Text = "SomeValidPassword";
                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                cut.ComboBoxProtectionLevel.SelectedIndex = 3;
                cut.TextBoxPasswordFullAccess.Text = "SomeValidPassword";
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = true;
                cut.TextBoxPasswordReadOnly.Text = "123";
                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                cut.ComboBoxProtectionLevel.SelectedIndex = 2;
                cut.TextBoxPasswordFullAccess.Text = "FirstPassword";
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = true;
                cut.TextBoxPasswordReadOnly.Text = "SecondPassword";
                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                //Same Passwords
                cut.ComboBoxProtectionLevel.SelectedIndex = 1;
                // Both boxes at 12 characters pass the length rule but are equal, so the
                // assertions expect OK to be disabled.
                cut.TextBoxPasswordFullAccess.Text = "SamePassword";
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = true;
                cut.TextBoxPasswordReadOnly.Text = "SamePassword";
                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                //Password RO eraseschon da das User passwort zu kurz ist
                cut.ComboBoxProtectionLevel.SelectedIndex = 1;
                cut.TextBoxPasswordFullAccess.Text = "1";
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = false;
                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);

                //OK falls der User nur das user passwort ändert
                cut.ComboBoxProtectionLevel.SelectedIndex = 3;
                cut.TextBoxPasswordFullAccess.Text = "SomeValidPassword";
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = false;
                assertionsInCaseOfChangedPasswordOrProtectionLevel(cut);
            }

            /// <summary>
            /// Raises the routed Click event directly instead of calling the handler, and then
            /// detects Close through the Closed event.
            /// </summary>
            [NUnit.Framework.Test]
            [STAThread]
            public void Test_PasswordSettingGui_ButtonAbort_Click()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                PasswordSettingGui cut = new PasswordSettingGui(psm, null);

                bool isEventClosedRaised = false;
                cut.Closed += delegate { isEventClosedRaised = true; };

                cut.ButtonAbort.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));

                NUnit.Framework.Assert.IsTrue(isEventClosedRaised, "Die Methode-Window.Close() wurde nicht aufgerufen, um das Window (GUI) zu schließen");
            }

            /// <summary>
            /// Runs two rounds on the same module: first level 2 with only a full password and
            /// debugging on, then a second window at level 3 with both passwords and debugging off.
            /// </summary>
            [NUnit.Framework.Test]
            [STAThread]
            public void Test_PasswordSettingGui_ButtonOk_Click()
            {
                // Replaces the global log before any click, because ButtonOk_Click writes to it.
                Core.Logging.Log.Global = new logStub();

                PasswordSettingGui cut;
                PasswortSchutzModul pswModul = new PasswortSchutzModul();

                cut = new PasswordSettingGui(pswModul, null);

                bool isEventClosedRaised = false;
                cut.Closed += delegate { isEventClosedRaised = true; };
                
                cut.ComboBoxProtectionLevel.SelectedIndex = 2;
                string password = "OnlyPasswordRw";
                
                cut.TextBoxPasswordFullAccess.Text = password;
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = false;
                cut.CheckBoxAllowAlwaysDebugging.IsChecked = true;

                cut.ButtonOk.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));

                NUnit.Framework.Assert.IsNotNull(pswModul, "Beim Klick auf ButtonOk darf die Property-PasswordProtectionModule nicht Null-Pointer liefern");
                NUnit.Framework.Assert.AreEqual(PasswortProtectionLevel.Level_2, pswModul.ProtectionLevel, 
                    "Es wurde ein PasswordProtectionModule mit falschem ProtectionLevel erstellt");
                NUnit.Framework.Assert.IsTrue(pswModul.VerifyPassword(password), 
                    "Es wurde ein PasswordProtectionModule mit falschem Password-RW erstellt");
                NUnit.Framework.Assert.IsTrue(pswModul.EnableDebug, 
                    "Die Property-EnableDebug des PasswordProtectionModule liefert nicht TRUE");
                NUnit.Framework.Assert.IsTrue(isEventClosedRaised, 
                    "Die Method-Window.Close() wurde nicht aufgerufen, um das Window (GUI) zu schließen");




                // The second window is built on the module changed by the first round. Its
                // constructor now sees a stored full password and shows the placeholder, which the
                // Text assignment then replaces.
                cut = new PasswordSettingGui(pswModul, null);
                isEventClosedRaised = false;
                cut.Closed += delegate { isEventClosedRaised = true; };

                cut.ComboBoxProtectionLevel.SelectedIndex = 3;
                password = "ThePasswordRw";
                cut.TextBoxPasswordFullAccess.Text = password;
                cut.CheckBoxAllowPasswordReadOnly.IsChecked = true;
                string passwordRO = "ThePasswordRo";
                cut.TextBoxPasswordReadOnly.Text = passwordRO;
                cut.CheckBoxAllowAlwaysDebugging.IsChecked = false;



                cut.ButtonOk.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));

                NUnit.Framework.Assert.IsNotNull(pswModul, "Beim Klick auf ButtonOk darf die Property-PasswordProtectionModule nicht Null-Pointer liefern");
                NUnit.Framework.Assert.AreEqual(PasswortProtectionLevel.Level_3, pswModul.ProtectionLevel, 
                    "Es wurde ein PasswordProtectionModule mit falschem ProtectionLevel erstellt");
                NUnit.Framework.Assert.IsTrue(pswModul.VerifyPassword(password), 
                    "Es wurde ein PasswordProtectionModule mit falschem Password-RW erstellt");
                NUnit.Framework.Assert.IsTrue(pswModul.VerifyReadOnlyPassword(passwordRO), 
                    "Es wurde ein PasswordProtectionModule mit falschem Password-RO erstellt");
                NUnit.Framework.Assert.IsFalse(pswModul.EnableDebug, 
                    "Die Property-EnableDebug des PasswordProtectionModule liefert nicht FALSE");
                NUnit.Framework.Assert.IsTrue(isEventClosedRaised, 
                    "Die Method-Window.Close() wurde nicht aufgerufen, um das Window (GUI) zu schließen");
            }

            #region Asserts
            /// <summary>
            /// Maps combinations of full-password length, read-only checkbox and read-only length
            /// or equality to the expected OK state. Lengths of 21, such as the placeholder, match
            /// none of the cases, so nothing is asserted for them.
            /// </summary>
            void assertionsInCaseOfChangedPassword(PasswordSettingGui cut)
            {
                if ((cut.TextBoxPasswordFullAccess.Text.Length >= 0) && (cut.TextBoxPasswordFullAccess.Text.Length < 6)
                 && (cut.CheckBoxAllowPasswordReadOnly.IsChecked == false))
                {
                    NUnit.Framework.Assert.IsFalse(cut.ButtonOk.IsEnabled, 
                        "Die Property-ButtonOk.IsEnabled muss in diesem Fall FALSE gesetzt werden");
                }

                if ((cut.TextBoxPasswordFullAccess.Text.Length >= 6) && (cut.TextBoxPasswordFullAccess.Text.Length <= 20)
                 && (cut.CheckBoxAllowPasswordReadOnly.IsChecked == false))
                {
                    NUnit.Framework.Assert.IsTrue(cut.ButtonOk.IsEnabled,
                        "Die Property-ButtonOk.IsEnabled muss in diesem Fall TRUE gesetzt werden");
                }

                if ((cut.TextBoxPasswordFullAccess.Text.Length >= 0) && (cut.TextBoxPasswordFullAccess.Text.Length < 6)
                 && (cut.CheckBoxAllowPasswordReadOnly.IsChecked == true)
                 && (cut.TextBoxPasswordReadOnly.Text.Length >= 0) && (cut.TextBoxPasswordReadOnly.Text.Length < 6) )
                {
                    NUnit.Framework.Assert.IsFalse(cut.ButtonOk.IsEnabled,
                        "Die Property-ButtonOk.IsEnabled muss in diesem Fall FALSE gesetzt werden");
                }

                if ((cut.TextBoxPasswordFullAccess.Text.Length >= 0) && (cut.TextBoxPasswordFullAccess.Text.Length < 6)
                 && (cut.CheckBoxAllowPasswordReadOnly.IsChecked == true)
                 && (cut.TextBoxPasswordReadOnly.Text.Length >= 6) && (cut.TextBoxPasswordReadOnly.Text.Length <= 20))
                {
                    NUnit.Framework.Assert.IsFalse(cut.ButtonOk.IsEnabled,
                        "Die Property-ButtonOk.IsEnabled muss in diesem Fall FALSE gesetzt werden ");
                }

                if ((cut.TextBoxPasswordFullAccess.Text.Length >= 6) && (cut.TextBoxPasswordFullAccess.Text.Length <= 20)
                 && (cut.CheckBoxAllowPasswordReadOnly.IsChecked == true)
                 && (cut.TextBoxPasswordReadOnly.Text.Length >= 0) && (cut.TextBoxPasswordReadOnly.Text.Length < 6))
                {
                    NUnit.Framework.Assert.IsFalse(cut.ButtonOk.IsEnabled,
                        "Die Property-ButtonOk.IsEnabled muss in diesem Fall FALSE gesetzt werden");
                }

                if ((cut.TextBoxPasswordFullAccess.Text.Length >= 6) && (cut.TextBoxPasswordFullAccess.Text.Length <= 20)
                 && (cut.CheckBoxAllowPasswordReadOnly.IsChecked == true)
                 && (cut.TextBoxPasswordReadOnly.Text.Length >= 6) && (cut.TextBoxPasswordReadOnly.Text.Length <= 20)
                 && (cut.TextBoxPasswordFullAccess.Text != cut.TextBoxPasswordReadOnly.Text))
                {
                    NUnit.Framework.Assert.IsTrue(cut.ButtonOk.IsEnabled,
                        "Die Property-ButtonOk.IsEnabled muss in diesem Fall TRUE gesetzt werden");
                }

                if ((cut.TextBoxPasswordFullAccess.Text.Length >= 6) && (cut.TextBoxPasswordFullAccess.Text.Length <= 20)
                 && (cut.CheckBoxAllowPasswordReadOnly.IsChecked == true)
                 && (cut.TextBoxPasswordReadOnly.Text.Length >= 6) && (cut.TextBoxPasswordReadOnly.Text.Length <= 20)
                 && (cut.TextBoxPasswordFullAccess.Text == cut.TextBoxPasswordReadOnly.Text))
                {
                    NUnit.Framework.Assert.IsFalse(cut.ButtonOk.IsEnabled,
                        "Die Property-ButtonOk.IsEnabled muss in diesem Fall FALSE gesetzt werden");
                }
            }

            /// <summary>
            /// Shared state check after any change. At index 0 it expects everything cleared and
            /// disabled, with OK, Abort and the forced debug checkbox set. Otherwise it expects the
            /// full-access box and both checkboxes enabled, then applies the password rules.
            /// </summary>
            void assertionsInCaseOfChangedPasswordOrProtectionLevel(PasswordSettingGui cut)
            {
                if (cut.ComboBoxProtectionLevel.SelectedIndex == 0)
                {
                    NUnit.Framework.Assert.IsEmpty(cut.TextBoxPasswordFullAccess.Text,
                        "TextBoxPasswordFullAccess.Text muss String.Empty liefern");

                    NUnit.Framework.Assert.IsFalse(cut.TextBoxPasswordFullAccess.IsEnabled,
                        "TextBoxPasswordFullAccess.IsEnabled muss FALSE liefern");

                    NUnit.Framework.Assert.IsFalse(cut.CheckBoxAllowPasswordReadOnly.IsChecked.Value,
                        "CheckBoxAllowPasswordReadOnly.IsChecked muss FALSE liefern");

                    NUnit.Framework.Assert.IsFalse(cut.CheckBoxAllowPasswordReadOnly.IsEnabled,
                        "CheckBoxAllowPasswordReadOnly.IsEnabled muss FALSE liefern");

                    NUnit.Framework.Assert.IsEmpty(cut.TextBoxPasswordReadOnly.Text,
                        "TextBoxPasswordReadOnly.Text muss String.Empty liefern");

                    NUnit.Framework.Assert.IsFalse(cut.TextBoxPasswordReadOnly.IsEnabled,
                        "TextBoxPasswordReadOnly.IsEnabled muss FALSE liefern");

                    NUnit.Framework.Assert.IsTrue(cut.ButtonAbort.IsEnabled,
                        "ButtonAbort.IsEnabled muss TRUE liefern");

                    NUnit.Framework.Assert.IsTrue(cut.ButtonOk.IsEnabled,
                        "ButtonOk.IsEnabled muss TRUE liefern");

                    NUnit.Framework.Assert.IsTrue(cut.CheckBoxAllowAlwaysDebugging.IsChecked.Value);

                    NUnit.Framework.Assert.IsFalse(cut.CheckBoxAllowAlwaysDebugging.IsEnabled);
                }
                else
                {
                    NUnit.Framework.Assert.IsTrue(cut.TextBoxPasswordFullAccess.IsEnabled,
                        "TextBoxPasswordFullAccess.IsEnabled muss TRUE liefern");

                    NUnit.Framework.Assert.IsTrue(cut.CheckBoxAllowPasswordReadOnly.IsEnabled,
                        "CheckBoxAllowPasswordReadOnly.IsEnabled muss TRUE liefern");

                    if(cut.CheckBoxAllowPasswordReadOnly.IsChecked == true)
                    {
                        NUnit.Framework.Assert.IsTrue(cut.TextBoxPasswordReadOnly.IsEnabled,
                        "TextBoxPasswordReadOnly.IsEnabled muss TRUE liefern");
                    }
                    else
                    {
                        // Handles only an explicit false; a null IsChecked state asserts nothing
                        // here.
                        if(cut.CheckBoxAllowPasswordReadOnly.IsChecked == false)
                        {
                            NUnit.Framework.Assert.IsEmpty(cut.TextBoxPasswordReadOnly.Text,
                            "TextBoxPasswordReadOnly.Text muss String.Empty liefern");

                            NUnit.Framework.Assert.IsFalse(cut.TextBoxPasswordReadOnly.IsEnabled,
                            "TextBoxPasswordReadOnly.IsEnabled muss FALSE liefern");
                        }  
                    }

                    NUnit.Framework.Assert.IsTrue(cut.CheckBoxAllowAlwaysDebugging.IsEnabled);

                    assertionsInCaseOfChangedPassword(cut);
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Message ids looked up through Messages.Global.Get for the combo box labels and the
        /// description text block.
        /// </summary>
        private struct MessageIds
            {
                public struct Label
                {
                    public const string ProtectionLevel = "Cyvofen_Id_Gui_PasswordSetting_Label_ProtectionLevel";
                    public const string ProtectionLevel_0 = "Cyvofen_Id_Gui_PasswordSetting_Label_ProtectionLevel_0";
                    public const string ProtectionLevel_1 = "Cyvofen_Id_Gui_PasswordSetting_Label_ProtectionLevel_1";
                    public const string ProtectionLevel_2 = "Cyvofen_Id_Gui_PasswordSetting_Label_ProtectionLevel_2";
                    public const string ProtectionLevel_3 = "Cyvofen_Id_Gui_PasswordSetting_Label_ProtectionLevel_3";
                }
                public struct Description
                {
                    public const string ProtectionLevel = "Cyvofen_Id_Gui_PasswordSetting_Description_ProtectionLevel";
                    public const string ProtectionLevel_0 = "Cyvofen_Id_Gui_PasswordSetting_Description_ProtectionLevel_0";
                    public const string ProtectionLevel_1 = "Cyvofen_Id_Gui_PasswordSetting_Description_ProtectionLevel_1";
                    public const string ProtectionLevel_2 = "Cyvofen_Id_Gui_PasswordSetting_Description_ProtectionLevel_2";
                    public const string ProtectionLevel_3 = "Cyvofen_Id_Gui_PasswordSetting_Description_ProtectionLevel_3";
                }
            }

        /// <summary>
        /// Embedded resource read from the executing assembly. Being static, it is created once for
        /// the class and shared by all instances through thisClassErrorConfig.
        /// </summary>
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
    }
}
