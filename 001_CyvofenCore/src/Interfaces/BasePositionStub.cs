/*
 * Provides a fixed iBasePosition whose only state is a GridPoint, which starts as a default
 * GridPoint and can be replaced through Value. Id returns "", while Owner and Find return null.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Klasse dient zum Testen der InformationText Klasse
    /// </summary>
    public class BasePositionStub : iBasePosition
    {
        GridPoint gp;
        public BasePositionStub()
        {
            this.gp = new GridPoint();
        }
        public GridPoint Value
        {
            get { return gp; }
            set { gp = value; }
        }

        #region IBaseIdObject-Members
        #region IBaseIdObject Members

        public string Id
        {
            get { return ""; }
        }

        public IBaseIdObject Owner
        {
            get { return null; }
        }

        public IBaseIdObject Find(string Id)
        {
            return null;
        }

        #endregion
        #endregion
    }
}
