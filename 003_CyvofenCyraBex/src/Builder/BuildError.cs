/*
 * Holds one build diagnostic as fixed data: an id, a message key, the table name and index of the
 * object it concerns, the owning project and a warning flag. A constructor sets every value, and
 * the properties only read them back. The text itself is not stored; ToString looks it up in the
 * global message catalog on each call.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
    public class BuildError:IBuildError
    {
        IProjectCore _Project;

        string _ObjectTableName;
        int _ObjectIndex;
        string _Id;
        string _MessageId;
        bool _IsWarning;

        /// <summary>
        /// Leaves IsWarning at its default of false. The message argument is stored as the key that
        /// ToString later resolves, not as display text.
        /// </summary>
        public BuildError(string id, string message, string objectTableName, int objectIndex, IProjectCore project)
        {
            _Id = id;
            _ObjectTableName = objectTableName;
            this._ObjectIndex = objectIndex;
            this._MessageId = message;
            this._Project = project;
        }

        /// <summary>
        /// Runs the five-argument constructor first, so only the warning flag is set here.
        /// </summary>
        public BuildError(string id, string message, string objectTableName, int objectIndex, IProjectCore project, bool isWarning)
            :this(id,message,objectTableName,objectIndex,project)
        {
            _IsWarning = isWarning;
        }

        public string ObjectTableName
        {
            get
            {
                return _ObjectTableName;
            }
        }

        public int ObjectIndex
        {
            get
            {
                return _ObjectIndex;
            }
        }

        public string Id
        {
            get
            {
                return _Id;
            }
        }

        public string MessageId
        {
            get
            {
                return _MessageId;
            }
        }

        public IProjectCore Project
        {
            get
            {
                return _Project;
            }
        }

        /// <summary>
        /// Returns an empty string while no global message catalog exists, instead of failing on
        /// the null reference.
        /// </summary>
        public override string ToString()
        {
            if (Messages.Global == null)
            {
                return string.Empty;
            }
            else
            {
                return Messages.Global.Get(_MessageId);
            }
        }

        public bool IsWarning
        {
            get
            {
                return _IsWarning;
            }
        }
    }
}
