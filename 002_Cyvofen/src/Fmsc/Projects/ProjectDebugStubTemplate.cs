using System;
using System.Windows;
using System.Windows.Media;
using Cyvofen.Fmsc.Communication;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Test base for IProjectDebug: every member throws NotImplementedException until a derived
    /// class overrides it; the events are declared and never raised.
    /// </summary>
    public class ProjectDebugStubTemplate : IProjectDebug
    {
        public virtual event DelegateDebugModeChanged DebugModeChanged;

        public virtual event Action NewDebugData;

        public virtual void Start(IDebugData debugData)
        {
            throw new NotImplementedException();
        }

        public virtual void Stop()
        {
            throw new NotImplementedException();
        }

        public virtual bool? GetBoolResourceByIndex(int index)
        {
            throw new NotImplementedException();
        }

        public virtual void Draw(DrawingContext drawingContext, Rect areaToRepaint)
        {
            throw new NotImplementedException();
        }

        public virtual void ShowLiveDataTable()
        {
            throw new NotImplementedException();
        }
    }
}
