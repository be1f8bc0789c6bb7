using System;
using Cyvofen.Fmsc.Simulator.Memory;
using System.Threading;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Implementation des Interface ISimulatorTimerMan
    /// </summary>
    public class SimulatorTimerMan : ISimulatorTimerMan
    {
        #region private class members

        /// <summary>
        /// Error texts are loaded from an embedded resource of this assembly; the tests expect
        /// errors from this config to carry the number 186.
        /// </summary>
        private Core.Errorhandling.ErrorConfig _EC = new Core.Errorhandling.ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", 186 );


        /// <summary>
        /// Number of provided timers by our Simulator memory object for MainProject
        /// </summary>
        private ushort _TimerCountMain;

        /// <summary>
        /// Number of provided timers by our Simulator memory object for SimulatorProject
        /// </summary>
        private ushort _TimerCountSimu;

        /// <summary>
        /// Die Simulator-Ressourcen, auf denen die Timer geführt werden
        /// </summary>
        ISimulatorResources _Resources;

        /// <summary>
        /// Zeitpunkt der letzten Ausführung für MainProject
        /// </summary>
        DateTime _StartMain;

        /// <summary>
        /// Zeitpunkt der letzten Ausführung für SimulatorProject
        /// </summary>
        DateTime _StartSimu;

        /// <summary>
        /// Aufgelaufene Zeit für MainProject, in ms (double)
        /// </summary>
        double _TimeDifferenceMain;

        /// <summary>
        /// Aufgelaufene Zeit für SimulatorProject, in ms (double)
        /// </summary>
        double _TimeDifferenceSimu;

        /// <summary>
        /// TimerInterval, auf welchem der Timer laufen soll, in ms
        /// </summary>
        uint _TimerInterval;

        /// <summary>
        /// Flag, ob bei großer Laufzeitdifferenz alle überfälligen Timer-Schritte ausgeführt werden
        /// oder nur einer. Standard-Wert ist true.
        /// </summary>
        bool _IsSkipTimerstepAllowed;

        #endregion //private class members

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="resources">ISimulatorResources-Implementierung</param>
        /// <param name="timerInterval">Zeitintervall, auf welchem der Timer laufen soll</param>
        public SimulatorTimerMan(ISimulatorResources resources, uint timerInterval)
        {
            if (resources == null)
            {
                // Error (1,1) is what the tests check for a null resources argument; no other
                // argument is checked, so a zero interval is accepted.
                throw new Core.Errorhandling.FE_ErrorException(new Core.Errorhandling.Error(_EC, 1, 1));
            }

            // A zero interval is stored as given; Update would then loop forever, since the
            // accumulated time is never reduced below zero.
            _TimerInterval=timerInterval;
            _Resources = resources;
            // By default every overdue step is executed, not just one.
            _IsSkipTimerstepAllowed = true;
        }

        #region ISimulatorTimerMan Members

        /// <summary>
        /// Die Anzahl der Timer einstelen und bestätigen.
        /// ( die Anzahl der Timer kommt von dem Projekt, welches auf dem Target geladen ist.)
        /// </summary>
        /// <param name="projType">Тип проекта</param>
        /// <param name="timerCount">Die angeforderte Anzahl der Timer.</param>
        public void InitializeTimers(ProjectType projType, ushort timerCount)
        {
            // Any value other than MainProject is treated as SimulatorProject here, while Reset
            // handles only those two values explicitly.
            if (projType == ProjectType.MainProject)
            {
                _TimerCountMain = timerCount;
                // The interval is passed on as int; Convert.ToInt32 throws OverflowException for
                // intervals above int.MaxValue, before the count or resources are changed for the
                // resource side.
                _Resources.CreateTimerResources(ProjectType.MainProject, timerCount, Convert.ToInt32(_TimerInterval));
            }
            else 
            {
                _TimerCountSimu = timerCount;
                _Resources.CreateTimerResources(ProjectType.SimulatorProject, timerCount, Convert.ToInt32(_TimerInterval));
            }
        }

        /// <summary>
        /// Abfrage des zu benutzenden Intervalls (In Ms)
        /// </summary>
        public uint TimerInterval
        {
            get 
            {
                return _TimerInterval;
            }
        }

        /// <summary>
        /// Flag, ob bei großer Laufzeitdifferenz alle überfälligen Timer-Schritte ausgeführt werden oder nur einer.
        /// </summary>
        public bool IsSkipTimerstepAllowed
        {
            get
            {
                return _IsSkipTimerstepAllowed;
            }
            set
            {
                _IsSkipTimerstepAllowed = value;
            }
        }
        

        /// <summary>
        /// Startzeitpunkt des Starts aller zu bedienenden Timer bekanntgeben (und speichern)
        /// </summary>
        /// <param name="projType">Тип проекта</param>
        public void Start(ProjectType projType)
        {
            // Update measures from this instant, so calling Update without Start first measures
            // from DateTime.MinValue and floods the timers with steps.
            if (projType == ProjectType.MainProject)
            {
                _StartMain = DateTime.Now;
            }
            else 
            {
                _StartSimu = DateTime.Now;
            }
        }

        /// <summary>
        /// Timer-Update. Erhöht die Timer-Werte entsprechend der seit dem letzten Aufruf abgelaufenen Zeit.
        /// </summary>
        /// <param name="projType">Тип проекта</param>
        public void Update(ProjectType projType)
        {
            if (projType == ProjectType.MainProject)
            {
                DateTime NewTime = DateTime.Now;
                // DateTime.Now follows the local clock, so a clock change or daylight-saving shift
                // can produce a negative or very large difference.
                TimeSpan Diff = NewTime.Subtract(_StartMain);
                // The start mark moves on every call, so each elapsed interval is counted only
                // once.
                _StartMain = NewTime;
                // The remainder is kept between calls: with a 100 ms interval, calls after 150 ms
                // and 60 ms give one step and then one more, with 10 ms left over.
                _TimeDifferenceMain += Diff.TotalMilliseconds;

                // Es können auch mehrere Ticks überfällig sein, also Schleife
                bool isStepped = false;
                // Example: 250 ms accumulated with a 100 ms interval gives two passes and leaves
                // 50 ms for the next call.
                while (_TimeDifferenceMain >= _TimerInterval)
                {
                    // Beim ersten Tick oder wenn erlaubt, steppen...
                    if (!isStepped || this.IsSkipTimerstepAllowed)
                    { 
                        // ... alle Timer um 1
                        for (ushort iTimer = 0; iTimer < _TimerCountMain; iTimer++)
                        {
                            _Resources.IncreaseTimerValue(ProjectType.MainProject, iTimer);
                        }
                    }

                    //Aktuelle Timeoffset bereinigen
                    _TimeDifferenceMain = _TimeDifferenceMain - _TimerInterval;
                    // Set after the first pass, so only later passes depend on
                    // IsSkipTimerstepAllowed.
                    isStepped = true;
                }
            }
            else 
            {
                // Same logic as the main branch, but on separate fields, so both projects keep
                // independent time bases.
                DateTime NewTime = DateTime.Now;
                TimeSpan Diff = NewTime.Subtract(_StartSimu);
                _StartSimu = NewTime;
                _TimeDifferenceSimu += Diff.TotalMilliseconds;

                // Es können auch mehrere Ticks überfällig sein, also Schleife
                bool isStepped = false;
                while (_TimeDifferenceSimu >= _TimerInterval)
                {
                    // Beim ersten Tick oder wenn erlaubt, steppen...
                    if (!isStepped || this.IsSkipTimerstepAllowed)
                    {
                        // ... alle Timer um 1
                        for (ushort iTimer = 0; iTimer < _TimerCountSimu; iTimer++)
                        {
                            _Resources.IncreaseTimerValue(ProjectType.SimulatorProject, iTimer);
                        }
                    }

                    //Aktuelle Timeoffset bereinigen
                    _TimeDifferenceSimu = _TimeDifferenceSimu - _TimerInterval;
                    isStepped = true;
                }
            }
        }

        /// <summary>
        /// Setzt die Werte aller Timer des Projekts zurück
        /// </summary>
        /// <param name="projType">Тип проекта</param>
        public void Reset(ProjectType projType)
        {
            // Only the timer values are reset; the start mark and the accumulated remainder stay,
            // so the next Update still counts time from before the reset.
            if (projType == ProjectType.MainProject)
            {
                for (ushort iTimer = 0; iTimer < _TimerCountMain; iTimer++)
                {
                    _Resources.ResetTimerValue(ProjectType.MainProject, iTimer);
                }
            }
            else if (projType == ProjectType.SimulatorProject)
            {
                for (ushort iTimer = 0; iTimer < _TimerCountSimu; iTimer++)
                {
                    _Resources.ResetTimerValue(ProjectType.SimulatorProject, iTimer);
                }
            }
        }

        #endregion


    }
}
