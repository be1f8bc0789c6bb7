#if NUNIT
using NUnit.Framework;
#endif

using Cyvofen.Fmsc.Modules.Security;


namespace Cyvofen.Fmsc
{
    public partial class AccessManagement : IAccessManagement
    {
#if NUNIT
        partial class AccessManagementTest
        {
            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_2_IsAdmin()
            {
                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_2;



                    bool isAdminFlag = true;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;


                    bool isOldReadOnly = stub.ReadOnly;
                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsFalse(rc);
                    Assert.AreEqual(isOldReadOnly, stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_2;



                    bool isAdminFlag = true;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);

                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;


                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsTrue(rc);
                    Assert.IsFalse(stub.ReadOnly);


                    stub.ReadOnly = true;
                    instance.SetPreCheckedModeToProject(stub, pwMod);
                    Assert.IsFalse(stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.SetReadOnlyPassword("SlaveOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_2;



                    bool isAdminFlag = true;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;


                    bool isOldReadOnly = stub.ReadOnly;
                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsFalse(rc);
                    Assert.AreEqual(isOldReadOnly, stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.SetReadOnlyPassword("SlaveOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_2;



                    bool isAdminFlag = true;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);

                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;


                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsTrue(rc);
                    Assert.IsFalse(stub.ReadOnly);


                    stub.ReadOnly = true;
                    instance.SetPreCheckedModeToProject(stub, pwMod);
                    Assert.IsFalse(stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.EnableDebug = true;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_2;



                    bool isAdminFlag = true;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;


                    bool isOldReadOnly = stub.ReadOnly;
                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsFalse(rc);
                    Assert.AreEqual(isOldReadOnly, stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.EnableDebug = true;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_2;



                    bool isAdminFlag = true;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);

                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;


                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsTrue(rc);
                    Assert.IsFalse(stub.ReadOnly);


                    stub.ReadOnly = true;
                    instance.SetPreCheckedModeToProject(stub, pwMod);
                    Assert.IsFalse(stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.SetReadOnlyPassword("SlaveOne");
                    pwMod.EnableDebug = true;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_2;



                    bool isAdminFlag = true;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;


                    bool isOldReadOnly = stub.ReadOnly;
                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsFalse(rc);
                    Assert.AreEqual(isOldReadOnly, stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.SetReadOnlyPassword("SlaveOne");
                    pwMod.EnableDebug = true;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_2;



                    bool isAdminFlag = true;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);

                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;


                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsTrue(rc);
                    Assert.IsFalse(stub.ReadOnly);


                    stub.ReadOnly = true;
                    instance.SetPreCheckedModeToProject(stub, pwMod);
                    Assert.IsFalse(stub.ReadOnly);
                }
            }
            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_3_MinFull()
            {
                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_3;



                    bool isAdminFlag = false;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;


                    bool isOldReadOnly = stub.ReadOnly;
                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsFalse(rc);
                    Assert.AreEqual(isOldReadOnly, stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_3;



                    bool isAdminFlag = false;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);

                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;


                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsTrue(rc);
                    Assert.IsFalse(stub.ReadOnly);


                    stub.ReadOnly = true;
                    instance.SetPreCheckedModeToProject(stub, pwMod);
                    Assert.IsFalse(stub.ReadOnly);
                }
            }
            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_3_MinReadOnly()
            {
                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.SetReadOnlyPassword("SlaveOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_3;



                    bool isAdminFlag = false;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;


                    bool isOldReadOnly = stub.ReadOnly;
                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsFalse(rc);
                    Assert.AreEqual(isOldReadOnly, stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.SetReadOnlyPassword("SlaveOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_3;



                    bool isAdminFlag = false;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);

                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;


                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsTrue(rc);
                    Assert.IsFalse(stub.ReadOnly);


                    stub.ReadOnly = true;
                    instance.SetPreCheckedModeToProject(stub, pwMod);
                    Assert.IsFalse(stub.ReadOnly);
                }



                {
                    PasswortSchutzModul pwMod = new PasswortSchutzModul();
                    pwMod.SetPassword("MasterOne");
                    pwMod.SetReadOnlyPassword("SlaveOne");
                    pwMod.EnableDebug = false;
                    pwMod.ProtectionLevel = PasswortProtectionLevel.Level_3;



                    bool isAdminFlag = false;

                    projectMainStub stub = new projectMainStub();
                    AccessManagement instance = new AccessManagement(stub);
                    instance._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                    bool isEventAccessModeChangedRaised = false;
                    instance.EventAccessModeChanged += new DelegateAccessModeChanged((sender, accessMode) =>
                        {
                            Assert.AreEqual(PasswordAccessMode.ReadOnly, accessMode);

                            isEventAccessModeChangedRaised = true;
                        });

                    PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                    PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;


                    bool rc = instance.CheckAccess(pwMod, isAdminFlag);


                    Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                    Assert.IsFalse(isEventAccessModeChangedRaised);

                    Assert.IsTrue(rc);
                    Assert.IsFalse(stub.ReadOnly);


                    stub.ReadOnly = false;
                    instance.SetPreCheckedModeToProject(stub, pwMod);
                    Assert.IsTrue(stub.ReadOnly);
                }
            }
        }
#endif
    }
}
