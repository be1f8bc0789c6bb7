/*
 * Implements iBaseResources and IBaseIdObject with each member throwing NotImplementedException,
 * so an instance exposes no data.
 */
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.BaseObjects.Resources
{
    public class BaseResourcesStubTemplateEmpty : iBaseResources, IBaseIdObject
    {
        #region Required-Member

        /// <summary>
        /// Only Quantity and Type are virtual, so a subclass can override just these two, while Id,
        /// Owner and Find keep throwing.
        /// </summary>
        public virtual int Quantity
        {
            get { throw new NotImplementedException(); }
        }

        public virtual ResourceType Type
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
        #region iBaseResources-Member

        public string Id
        {
            get { throw new NotImplementedException(); }
        }

        public IBaseIdObject Owner
        {
            get { throw new NotImplementedException(); }
        }

        public IBaseIdObject Find(string Id)
        {
            throw new NotImplementedException();
        }


        #endregion

   }


}
