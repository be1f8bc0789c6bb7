/*
 * Builds a selectable tile for one base object. The constructor looks up a display name in the
 * global message table using the object's Id plus a "-Name" suffix. When the object also provides
 * an icon, the constructor decodes the icon's PNG stream into the image element at the icon's
 * stated size. Objects without an icon are rejected with an error exception, so no tile is created
 * for them. The control raises a remove event that carries itself, and it exposes the base object
 * and a project that callers can set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.IO;
using Cyvofen.Core.Message;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Projects;


namespace Cyvofen.FMSCStudio.MainWindow.NewObjectSelectionView
{
    /// <summary>
    /// Interaction logic for newObjectSelectionElement.xaml
    /// </summary>
    public partial class NewObjectSelectionElement : UserControl
    {
        #region Delegates

        public delegate void EventHandler_RemoveAvailableObject(NewObjectSelectionElement availableObject);
        public event EventHandler_RemoveAvailableObject Event_RemoveAvailableObject;
        /// <summary>
        /// Raises the remove event with this element as the argument; nothing happens when no
        /// handler is subscribed.
        /// </summary>
        private void OnRemoveAvailableObject()
        {
            if (Event_RemoveAvailableObject != null)
            {
                Event_RemoveAvailableObject(this);
            }
        }

        #endregion Delegates
        private Project _CombinationProject;
        private iBaseObject _BaseObject;
        /// <summary>
        /// Error configuration read from an embedded resource of this assembly; it is used below to
        /// build the error thrown for objects without an icon.
        /// </summary>
        private ErrorConfig _EC
            = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 117);

        public Project CombinationProject
        {
            get { return _CombinationProject; }
            set { _CombinationProject = value; }
        }

        public iBaseObject BaseObject
        {
            get { return _BaseObject; }
            set { _BaseObject = value; }
        }

        public NewObjectSelectionElement(iBaseObject baseObject)
        {
            InitializeComponent();
            _BaseObject = baseObject;

            // For an object whose Id is "X", the message key is "X-Name".
            string id = _BaseObject.Id + "-Name";
            string content = Messages.Global.Get(id);

            textBlockName.Text = content;

            if (baseObject is iBaseIcon)
            {
                iBaseIcon baseIcon = (iBaseIcon)baseObject;

                System.IO.Stream pngStream = baseIcon.Icon.ImageStream;
                PngBitmapDecoder decoder = new PngBitmapDecoder
                (
                  pngStream,
                  BitmapCreateOptions.None,
                  BitmapCacheOption.Default
                );
                // Only the first frame of the decoded PNG is shown, and the image is then sized to
                // the icon's declared height and width rather than the bitmap's pixel size.
                image.Source = decoder.Frames[0];
                image.Height = baseIcon.Icon.Size.Height;
                image.Width = baseIcon.Icon.Size.Width;
            }
            else
            {
                // Reached when the object does not implement iBaseIcon, so construction fails; the
                // object's Id is passed into the error.
                throw new FE_ErrorException(new Error(_EC, 1, 1, baseObject.Id));
            }
        }
    }
}
