/*
 * Row view model for a passive combination in the used-content list. It hands the combination's
 * first port to the base port row, keeps the combination itself, and adds a name-visibility flag
 * that starts as true. Turning event registration on or off first lets the base class attach or
 * detach its port handlers. It then subscribes to or unsubscribes from the combination's name item
 * and switches the combination's AutoUpdate.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.WPF_Binding;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    public class ProjectFolderUsedContentCombinationElementVM : ProjectFolderUsedContentElementVM
    {
        private TwoWayBindingValue<bool> _NameIsVisible;
        private IPassiveCombination _MyPassiveCombination;

        public TwoWayBindingValue<bool> NameIsVisible 
        { 
            get { return _NameIsVisible; } 
        }

        public IPassiveCombination MyPassiveCombination
        {
            get { return _MyPassiveCombination; }
        }

        #region dispose & deregister handler for events

        public override bool IsRegisteredToEvents
        {
            get
            {

                return base.IsRegisteredToEvents;
            }
            set
            {
                // Acting only on a real change keeps each handler from being attached twice or
                // removed when it was never attached. The base setter runs first, so the port
                // handlers change before the combination's.
                if (base.IsRegisteredToEvents != value)
                {
                    base.IsRegisteredToEvents = value;
                    var project = this.MyPassiveCombination.Project;
                    if (value)
                    {
                        // Registering
                        var evt_item = MyPassiveCombination.Items.First(item => item.Name == PassiveCombination.ColumnName_Name);
                        evt_item.Event_ValueChanged += this.handler_Event_CombiNameChanged;
                        this.MyPassiveCombination.AutoUpdate = true;
                    }
                    else
                    {
                        // Deregistering
                        var evt_item = MyPassiveCombination.Items.First(item => item.Name == PassiveCombination.ColumnName_Name);
                        evt_item.Event_ValueChanged -= this.handler_Event_CombiNameChanged;
                        this.MyPassiveCombination.AutoUpdate = false;
                    }
                }
            }
        }

        #endregion

        #region handler

        private void handler_Event_CombiNameChanged(object obj)
        {
            // Copies the combination's current Name rather than the value carried by the event, so
            // the row always shows the object's own name.
            this.Name.Value = this.MyPassiveCombination.Name;
        }

        #endregion

        /// <summary>
        /// The combination must have at least one port, because its first port is passed to the
        /// base constructor, which builds the colours, icon, texts and menu from it.
        /// </summary>
        public ProjectFolderUsedContentCombinationElementVM(IPassiveCombination combi) : base(combi.Ports[0])
        {
            _MyPassiveCombination = combi;
            _NameIsVisible = new TwoWayBindingValue<bool>();
            _NameIsVisible.Value = true;
        }

    }
}
