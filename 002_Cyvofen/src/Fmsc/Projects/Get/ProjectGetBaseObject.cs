/*
 * Resolves project base objects from a table/index pair, an active port or an id. Every
 * table-based lookup ends in FromTable, which asks the project for the object item at that table
 * and index and then looks that item's Id up in the project's base object provider. The other
 * methods only work out which table name and index to pass. No locks are taken here.
 */
namespace Cyvofen.Fmsc.Projects.Get
{
    using System;

    using Cyvofen.Core.Interfaces;

    public class ProjectGetBaseObject : iProjectGetBaseObject
    {
        #region ... Constructors ...

        public ProjectGetBaseObject(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        public iBaseObject FromProjectObject(iId_Item pObjectitem)
        {
            return FromTable(pObjectitem.TableName, pObjectitem.Index);
        }

        /// <summary>
        /// The `as` cast gives null when the provider returns something that is not an iBaseObject.
        /// </summary>
        public iBaseObject FromTable(string TableName, int Index)
        {
            var lProjectObjectItem = _Project.Get.ProjectObjectItem.FromTable(TableName, Index);

            var lProjectObject = _Project.BaseObjectProvider.Find(lProjectObjectItem.Id) as iBaseObject;

            return lProjectObject;
        }

        public iBaseObject FromActivePort(iActivePort aport)
        {
            iBaseObject d = null;
            d = FromTable(aport.BindTableName, aport.BindIndex);
            return d;
        }

        /// <summary>
        /// Scans ActivePorts for the first row whose INDEX matches and resolves that row's binding;
        /// returns null when no row matches.
        /// </summary>
        public iBaseObject FromActivePort_ByIndex(int index)
        {
            iBaseObject d = null;

            foreach (ProjectDataSet.ActivePortsRow device_ActivePort in this._ProjectDataSet.ActivePorts)
            {
                if (device_ActivePort.INDEX == index)
                {
                    d = FromTable(device_ActivePort.BIND_TABLE_NAME, device_ActivePort.BIND_INDEX);
                    break;
                }
            }

            return d;
        }

        /// <summary>
        /// Unlike the other lookups, returns the provider's result without casting it to
        /// iBaseObject.
        /// </summary>
        public IBaseIdObject ById(string id)
        {
            return _Project.BaseObjectProvider.Find(id);
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private Project _Project;

        #endregion ... Variables ...
    }
}
