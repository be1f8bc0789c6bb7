/*
 * Base class for active-text lookups. Every query, whether by index, grid point, binding or
 * status, or as a full list, throws NotImplementedException until a subclass overrides it.
 * Subclasses replace only the queries they support. UserNameAtGridPoint is not virtual, so it
 * cannot be overridden and always throws here.
 */
using System.Collections.Generic;

namespace Cyvofen.Fmsc.Projects.Get
{
    public abstract class ProjectGetActiveText_StubTemplate : iProjectGetActiveText
    {
        public virtual List<Core.Interfaces.iActiveText> All()
        {
            throw new System.NotImplementedException();
        }

        public virtual Core.Interfaces.iActiveText AtGridPoint(Core.Graphic.GridPoint gridPoint)
        {
            throw new System.NotImplementedException();
        }

        public virtual List<Core.Interfaces.iActiveText> ByBinding(string bindTableName, int bindIndex)
        {
            throw new System.NotImplementedException();
        }

        public virtual Core.Interfaces.iActiveText ByIndex(int index)
        {
            throw new System.NotImplementedException();
        }

        public Core.Interfaces.iActiveText UserNameAtGridPoint(Core.Graphic.GridPoint geklicktesGitterfeld)
        {
            throw new System.NotImplementedException();
        }

        public virtual List<Core.Interfaces.iActiveText> WithStatus(Core.Interfaces.iStatus status)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// This overload is separate from the one-argument form, so overriding one leaves the other
        /// throwing.
        /// </summary>
        public virtual List<Core.Interfaces.iActiveText> WithStatus(Core.Interfaces.iStatus status, bool onlyMoveable)
        {
            throw new System.NotImplementedException();
        }
    }
}
