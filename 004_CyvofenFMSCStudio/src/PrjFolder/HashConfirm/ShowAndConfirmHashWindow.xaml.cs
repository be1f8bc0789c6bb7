/*
 * A WPF dialog shows a project hash and a device hash as colon-separated hex text, marks whether
 * they match, and returns the user's choice as a dialog result. The constructor only stores the
 * view model as DataContext. Showdialog then reads both hashes and the equality flag from it
 * through setData before showing the window modally, so the fields are filled only at that point.
 * The equality flag drives the tick and cross icons and whether OK is enabled. A nested NUnit
 * fixture builds the window around a stub view model and checks the text and icon states after
 * calling setData directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Message;
using NUnit;
using NUnit.Framework;


namespace Cyvofen.FMSCStudio.PrjFolder.HashConfirm
{
    /// <summary>
    /// Interaction logic for ShowAndConfirmHashWindow.xaml
    /// </summary>
    public partial class ShowAndConfirmHashWindow : Window, IHashAnzeige
    {
        /// <summary>
        /// Placed between formatted bytes, never after the last one.
        /// </summary>
        String separator = ":";

        public ShowAndConfirmHashWindow( IShowAndConfirmHash viewModel )
        {
            InitializeComponent();

            this.DataContext = viewModel;
            AutoMessageWpfWindow.SetText( this, Messages.Global );
        }

        /** 
         * \brief Set the hash as string in the textbox for the project hash
         *
         * \param[in] ProjectHash hash of project as byte[]
         */
        private void setProjectHash( byte[] ProjectHash )
        {
            String hashStr = string.Empty;

            // Reads exactly the first 20 bytes. A longer array is cut off, a shorter one throws
            // IndexOutOfRangeException, and a null array throws here because there is no null
            // check as in setDeviceHash.
            for( int i = 0; i < 20; i++ )
            {
                // "X" gives uppercase hex without zero padding, so 0x0C becomes "C", 0x05 becomes
                // "5" and 0xAB becomes "AB"; group widths therefore vary with the byte values.
                hashStr = hashStr + ProjectHash[i].ToString( "X" );
                // Index 19 is the last byte, so 20 bytes yield 20 groups joined by 19 separators.
                if( i < 19 )
                {
                    hashStr = hashStr + separator;
                }
            }
            textBox1.Text = hashStr;
        }

        /** 
         * \brief Set the hash as string in textbox for the device hash
         *
         * \param[in] DeviceHash hash of device as byte[]
         */
        private void setDeviceHash( byte[] DeviceHash )
        {
            String hashStr = string.Empty;

            // A null device hash leaves the text box empty instead of throwing.
            if( DeviceHash != null )
            {
                for( int i = 0; i < 20; i++ )
                {
                    hashStr = hashStr + DeviceHash[i].ToString( "X" );
                    if( i < 19 )
                    {
                        hashStr = hashStr + separator;
                    }
                }
            }
            textBox2.Text = hashStr;
        }

        /// <summary>
        /// Write-only. True shows the tick and enables OK; false shows the cross and disables OK,
        /// so the user can only cancel. Cancel stays enabled in both cases.
        /// </summary>
        private bool isHashEqual
        {
            set
            {
                if( value == true )
                {
                    GreenTick.Visibility = Visibility.Visible;
                    RedCross.Visibility = Visibility.Collapsed;
                    buttonOk.IsEnabled = true;
                    buttonCancel.IsEnabled = true;
                }
                else
                {
                    GreenTick.Visibility = Visibility.Collapsed;
                    RedCross.Visibility = Visibility.Visible;
                    buttonOk.IsEnabled = false;
                    buttonCancel.IsEnabled = true; 
                }
            }
        }

        /// <summary>
        /// Sets all necessary data of viewmodel for the window and shows it.
        /// </summary>
        public void Showdialog()
        {
            // setData must run first, because ShowDialog blocks until the window closes. The
            // method name differs from Window.ShowDialog only in letter case.
            setData();
            ShowDialog();
        }

        /// <summary>
        /// Sets all necessary data of viewmodel for the window.
        /// </summary>
        private void setData()
        {
            // If DataContext holds another type, the cast yields null and no field is set, so the
            // controls keep their XAML defaults.
            IShowAndConfirmHash vm = this.DataContext as IShowAndConfirmHash;
            if( vm != null )
            {
                setProjectHash( vm.GetHashProject() );
                setDeviceHash( vm.GetHashDevice() );
                this.isHashEqual = vm.AreHashesEqual();
            }
        }

        private void buttonHashToClipBoard_Click( object sender, RoutedEventArgs e )
        {
            // Copies only the project hash text, in the same colon-separated format.
            System.Windows.Clipboard.SetText( this.textBox1.Text );
        }

        private void buttonOk_Click( object sender, RoutedEventArgs e )
        {
            this.DialogResult = true;
            Close();
        }

        private void buttonCancel_Click( object sender, RoutedEventArgs e )
        {
            this.DialogResult = false;
            Close();
        }

        /// <summary>
        /// Explicit interface implementation that forwards to Window.DialogResult, so callers
        /// holding IHashAnzeige can read which button closed the dialog.
        /// </summary>
        bool? IHashAnzeige.DialogResult
        {
            get
            {
                return DialogResult;
            }
            set
            {
                DialogResult = value;
            }
        }

        /// <summary>
        /// WPF controls must be created on an STA thread, which the window constructor here
        /// requires.
        /// </summary>
        [RequiresSTA]
        [TestFixture]
        class TestShowWindow
        {

            /// <summary>
            /// Helper that fills a 20-byte array with one repeated value to give a predictable
            /// formatted string.
            /// </summary>
            class ByteArrays
            {
                public byte[] Hash = new byte[20];

                public void fillHash( byte data )
                {
                    for( int i = 0; i < 20; i++ )
                    {
                        Hash[i] = data;
                    }
                }
            }

            /// <summary>
            /// Both arrays default to 20 bytes, so each formatter has enough data even when a test
            /// sets only one of them.
            /// </summary>
            class showAndConfirmHashStub : IShowAndConfirmHash
            {
                public byte[] ProjectHash = new byte[20];
                public byte[] DeviceHash = new byte[20];

                public bool bHashEqual;

                public bool AreHashesEqual()
                {
                    return bHashEqual;
                }

                public byte[] GetHashDevice()
                {
                    return this.DeviceHash;
                }

                public byte[] GetHashProject()
                {
                    return this.ProjectHash;
                }
            }

            class messageStub : MessagesStubTemplate
            {

            }


            [SetUp]
            public void Setup()
            {
                // Reset before each test because the window constructor hands Messages.Global to
                // AutoMessageWpfWindow.SetText.
                Messages.Global = new messageStub();
            }

            [Test]
            public void TestShowWindow_DeviceHash()
            {
                showAndConfirmHashStub viewmodel = new showAndConfirmHashStub();
                ByteArrays arrayToFill = new ByteArrays();

                arrayToFill.fillHash( 12 );
                viewmodel.DeviceHash = arrayToFill.Hash;
                ShowAndConfirmHashWindow myShowWindow = new ShowAndConfirmHashWindow( viewmodel );
                // setData is called directly, which the nested class can reach although it is
                // private, so no modal dialog blocks the test.
                myShowWindow.setData();
                // 12 is 0x0C and formats as "C" without padding, repeated 20 times with colons
                // between.
                Assert.AreEqual( "C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C", myShowWindow.textBox2.Text, "Hash nicht korrekt" );

                arrayToFill.fillHash( 11 );
                viewmodel.DeviceHash = arrayToFill.Hash;
                myShowWindow = new ShowAndConfirmHashWindow( viewmodel );
                myShowWindow.setData();
                Assert.AreEqual( "B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B", myShowWindow.textBox2.Text, "Hash nicht korrekt" );
            }

            [Test]
            public void TestShowWindow_ProjectHash()
            {
                showAndConfirmHashStub viewmodel = new showAndConfirmHashStub();
                ByteArrays arrayToFill = new ByteArrays();

                arrayToFill.fillHash( 12 );
                viewmodel.ProjectHash = arrayToFill.Hash;
                ShowAndConfirmHashWindow myShowWindow = new ShowAndConfirmHashWindow( viewmodel );
                myShowWindow.setData();
                Assert.AreEqual( "C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C:C", myShowWindow.textBox1.Text, "Hash nicht korrekt" );

                arrayToFill.fillHash( 11 );
                viewmodel.ProjectHash = arrayToFill.Hash;
                myShowWindow = new ShowAndConfirmHashWindow( viewmodel );
                myShowWindow.setData();
                Assert.AreEqual( "B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B:B", myShowWindow.textBox1.Text, "Hash nicht korrekt" );
            }

            [Test]
            public void TestShowWindow_Labels()
            {
                showAndConfirmHashStub viewmodel = new showAndConfirmHashStub();
                // Set explicitly because the field defaults to false.
                viewmodel.bHashEqual = true;
                ShowAndConfirmHashWindow myShowWindow = new ShowAndConfirmHashWindow( viewmodel );
                myShowWindow.setData();
                Assert.AreEqual( Visibility.Visible, myShowWindow.GreenTick.Visibility, "Label nicht korrekt" );
                Assert.AreEqual( Visibility.Collapsed, myShowWindow.RedCross.Visibility, "Label nicht korrekt" );

                viewmodel.bHashEqual = false;
                myShowWindow = new ShowAndConfirmHashWindow( viewmodel );
                myShowWindow.setData();
                Assert.AreEqual( Visibility.Collapsed, myShowWindow.GreenTick.Visibility, "Label nicht korrekt" );
                Assert.AreEqual( Visibility.Visible, myShowWindow.RedCross.Visibility, "Label nicht korrekt" );
            }

        }
    }
}
