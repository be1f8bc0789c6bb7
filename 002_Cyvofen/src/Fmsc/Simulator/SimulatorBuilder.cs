using System;
using System.Threading;
using Cyvofen.Core.Message;
using Cyvofen.Core.Errorhandling;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Diese Klasse ist für die Erstellung der Programmablaufplan. Diese Klasse implementiert <see cref="IBuilder"/> Schnittstelle.
    /// </summary>
    public class SimulatorBuilder : IBuilder
    {
       /// <summary>
        /// Gesamte Anzahl der Jobs, die der builder bei der Erstellung des Modul durchläuft.
        /// </summary>
        private const int _AnzahlJobs = 2;

        /// <summary>
        /// Gibt an, als Wievielte der zwei Schritte der BuildProzess beim Erstellen gerade durch ist.
        /// </summary>
        private int _Jobnummer;

        /// <summary>
        /// Das zu erstellende Projekt.
        /// </summary>                
        private IProjectCore _projectToBuild;        

                      
        /// <summary>
        /// Arbeits-Thread für das erstellen des PAPs
        /// </summary>        
        private Thread _BuildThread;

        /// <summary>
        /// Das gesamte Loggingobjekt.
        /// </summary>
        private Log _log;
        /// <summary>
        /// Hält den Freigabebit fürs Thread.
        /// </summary>
        /// <remarks>
        /// Falls _ThreadRunFreigabe = false wird, wird gebuildet ganzer Thread wird gerade abgebrochen.
        /// </remarks>
        private bool _ThreadRunFreigabe = true;


        /// <summary>
        /// Initialize a new instance of <see cref="SimulatorBuilder"/> class
        /// </summary>
        /// <param name="project_to_build">Project, dass gebuildet werden soll</param>
        /// <param name="log">Struktur der Meldungen (strukturiert die Meldungen, die bei der Bearbeitung des Projektes vorkommen)</param>
        public SimulatorBuilder(IProjectCore project_to_build, Log log)
        {
            // Only references are stored here. Start must be called to begin building.
            _log = log;            
            _projectToBuild = project_to_build;            
        }

        /// <summary>
        /// Startet das Bauen des Projekts.
        /// </summary>
        /// <remarks>Die Methode startet den Arbeitsthread, der die Objekte auswertet, sie prüft und einen PAP daraus generiert.</remarks>
        public void Start()
        {
           // Each Start creates a new thread. A build already running is not joined or checked, so
           // two calls can run two builds against the same fields.
           _BuildThread = new Thread(buildWorker);
           // The worker runs in a single-threaded COM apartment.
           _BuildThread.SetApartmentState(ApartmentState.STA);
           _BuildThread.Name = "ProjectBuilder Thread";

           // The worker casts its argument to iProject; a project that is not an iProject arrives
           // there as null.
           _BuildThread.Start(_projectToBuild as object);
        }

        /// <summary>
        /// Stop den Thread in dem PAP von Builder bearbeitet wird.
        /// </summary>
        /// <remarks>
        /// Hier wird _ThreadRunFreigabe = false gesetzt. Im Arbeitsthread wird überprüft ob _ThreadRunFreigabe auf true steht, falls nicht wird das Thread
        /// beruhigt gestoppt. 
        /// </remarks>
        /// <seealso cref="_ThreadRunFreigabe"/>
        public void Stop()
        {
            // This only clears a flag. The worker checks it before each of its two jobs, so a job
            // that is already running always completes first.
            _ThreadRunFreigabe = false;
        }

        
        /// <summary>
        /// Projekt, welches ausgewertet und für das ein PAP erstellt werden soll.
        /// </summary>
        /// <param name="arg">Geprüftes Projekt, für das ein Sourcecode-Programm erstellt werden soll</param>
        /// <remarks>Diese Methode bildet den Arbeitsthread, der die Objekte auswertet, sie prüft und einen PAP daraus generiert.</remarks>
        private void buildWorker(object arg)
        {
            iProject project = arg as iProject;

            IModul pap = null;
            bool hasErr = false;
            // _Jobnummer is read by SendJobProgress to place progress within the current job's
            // half of the bar, so it must be incremented before each job starts.
            _Jobnummer = 0;

            AppModuleCallList AppList = null;


            OnEvent_HasMessage(this, "Build start");


            // Every stage is skipped once an earlier stage has failed or Stop has cleared the
            // flag.
            if (!hasErr && _ThreadRunFreigabe)
            {
                try
                {
                    _Jobnummer++;

                    ObservableCollection<IModul> ModulListe = new ObservableCollection<IModul>();
                    AppList = Generator_AppModuleList.Generate(project,
                                                               ModulListe,
                                                               new BuildJobProgressChanged(this.SendJobProgress));
                }
                catch (Exception ex)
                {
                    OnEvent_HasMessage(this, "Fehler beim erstellen der Liste AppModule \r\n" + ex.Message);
                    // The flag is cleared on error as well, which keeps the next stage from
                    // running. hasErr is what separates this case from a user cancel.
                    this._ThreadRunFreigabe = false;
                    hasErr = true;
                }

            }


            BuildErrorList errors = null;

            if (!hasErr && _ThreadRunFreigabe)
            {
                try
                {
                    _Jobnummer++;

                    pap = Generator_ProgrammAblaufPlan.Generate(project,
                                                                 AppList,
                                                                 out errors,
                                                                 new BuildJobProgressChanged(this.SendJobProgress));

                    if (pap != null)
                    {
                        // The plan built here is always returned with both CPU flags set to false.
                        pap.CPU1 = false;
                        pap.CPU2 = false;

                        OnEvent_HasMessage(this, "Programmablaufplan erstellt\r\n");
                    }
                    else
                    {
                        OnEvent_HasMessage(this, "Fehler beim erstellen des Programmablaufplans\r\n");
                        this._ThreadRunFreigabe = false;
                        hasErr = true;
                    }

                }
                catch (Exception ex)
                {
                    OnEvent_HasMessage(this, "Fehler beim erstellen des Programmablaufplans\r\n" + ex.Message);
                    this._ThreadRunFreigabe = false;
                    hasErr = true;
                }

            }

            // A cleared flag with no error can only come from Stop, so this is reported as a user
            // cancel. The result of a cancel still goes out through the success branch below.
            if (!this._ThreadRunFreigabe && !hasErr)
            {
                OnEvent_HasMessage(this, "Abbruch durch Benutzer");
            }

            if (hasErr)
            {
                OnEvent_HasMessage(this, Core.Message.Messages.Global.Get("Cyvofen_Id_Messages_Builder_BuildUnsuccessful"));
                SendJobProgress(100, "Cyvofen_Id_Gui_Builder_Head_BuildError");
            }
            else
            {
                SendJobProgress(100, "Cyvofen_Id_Gui_Builder_Head_BuildFinished");
                OnEvent_HasMessage(this, Core.Message.Messages.Global.Get("Cyvofen_Id_Messages_Builder_BuildSuccessful"));
            }

            // BuildFinished is always raised, even after an error or cancel; pap can be null and
            // errors can be null if the second job never ran.
            OnEvent_BuildFinished(pap, errors);

            // The flag is set back to true so the next Start can run. A Stop that arrives after
            // this point is lost.
            this._ThreadRunFreigabe = true;
        }



        /// <summary>
        /// Hilfsmethode, um den Fortschritt bei den einzelnen Phasen eines Builds anzuzeigen.
        /// </summary>
        /// <param name="progress">Fortschritt bei dem momentanen Job</param>
        /// <param name="message">Bei der Progress-Bar anzuzeigende String.</param>
        private void SendJobProgress(int progress, string message)
        {
            // The bar has 100 points and each of the two jobs gets 50 (100 / _AnzahlJobs, fixed
            // here). Example: job 2 at 40% gives 40/100*50 + 50*1 = 70.
            float g = 50;

            // The final calls pass 100 with _Jobnummer at 2, giving 100. After a failure in job 1
            // the same call gives only 50.
            float prog = progress / (float)100;
            prog *= g;
            prog += g * (this._Jobnummer - 1);


            // The progress value is cut down to an integer by the cast, not rounded, and the
            // message key is resolved to text before it is sent.
            OnEvent_BuildProgressChanged(Core.Message.Messages.Global.Get(message), (int)prog);

            #region skizze
            // Progress-Bar-Anzeige:
            // Jeder Job nimmt 100/_AnzahlJobs von den 100 Feldern der Progress-Bar ein.
            // Beispiel: Bei 2 Jobs nimmt jeder Job 50 Felder der Progress-Bar ein.
            // Angenommen ein Job ist bereits bei 40%, so muss also grob gerechnet
            // 20 Felder hoch gesetzt werden, damit 40 % des momentanen Jobs auch 40 % der
            // Progress-Bar entsprechen.
            //
            // Über "this._Jobnummer" ist derzeit der Ablauf so gesichert, dass das Progress-Bar
            // kontinuierlich von 1-99% "sichtbar" weitergezählt wird.
            // Wichtig ist nur dass die Syncro-Jobs gleich dem Wert "AnzahlJobs" haben.
            #endregion skizze
        }

        #region Events

        /// <summary>
        /// Ein Ebenenwechsel in der Progressbar <br/>
        /// message ist der String, der als Marquee in der Progressbar laufen <br/>
        /// soll
        /// </summary>
        private EventHandler_BuildProgressChanged btg;
        /// <summary>
        /// Ein Ebenenwechsel in der Progressbar <br/>
        /// message ist der String, der als Marquee in der Progressbar laufen <br/>
        /// soll
        /// </summary>
        public event EventHandler_BuildProgressChanged Event_BuildProgressChanged
        {
            // The delegate field is swapped by compare-exchange in a loop, so concurrent
            // subscribers do not overwrite each other without taking a lock.
            add
            {
                EventHandler_BuildProgressChanged tbtg;
                EventHandler_BuildProgressChanged tbtg2;
                tbtg = this.btg;
                do
                {
                    tbtg2 = tbtg;
                    EventHandler_BuildProgressChanged tbtg3 = (EventHandler_BuildProgressChanged)System.Delegate.Combine(tbtg2, value);
                    tbtg = System.Threading.Interlocked.CompareExchange<EventHandler_BuildProgressChanged>(ref this.btg, tbtg3, tbtg2);
                } while (tbtg != tbtg2);
            }
            remove
            {
                EventHandler_BuildProgressChanged tbtg;
                EventHandler_BuildProgressChanged tbtg2;
                tbtg = this.btg;
                do
                {
                    tbtg2 = tbtg;
                    EventHandler_BuildProgressChanged tbtg3 = (EventHandler_BuildProgressChanged)System.Delegate.Remove(tbtg2, value);
                    tbtg = System.Threading.Interlocked.CompareExchange<EventHandler_BuildProgressChanged>(ref this.btg, tbtg3, tbtg2);
                } while (tbtg != tbtg2);
            }
        }
        /// <summary>
        /// Ein Ebenenwechsel in der Progressbar <br/>
        /// message ist der String, der als Marquee in der Progressbar laufen <br/>
        /// soll
        /// </summary>
        private void OnEvent_BuildProgressChanged(string message, int progress)
        {
            // The field is read twice, so a remove on another thread between the check and the
            // call can leave it null. Handlers run on the build thread.
            if (btg != null)
                this.btg(message, progress);
        }


        /// <summary>
        /// Der PAP fertig gebaut ist
        /// </summary>
        private EventHandler_BuildFinished bth;
        /// <summary>
        /// Der PAP fertig gebaut ist
        /// </summary>
        public event EventHandler_BuildFinished Event_BuildFinished
        {
            add
            {
                EventHandler_BuildFinished tbth;
                EventHandler_BuildFinished tbth2;
                tbth = this.bth;
                do
                {
                    tbth2 = tbth;
                    EventHandler_BuildFinished tbth3 = (EventHandler_BuildFinished)System.Delegate.Combine(tbth2, value);
                    tbth = System.Threading.Interlocked.CompareExchange<EventHandler_BuildFinished>(ref this.bth, tbth3, tbth2);
                } while (tbth != tbth2);
            }
            remove
            {
                EventHandler_BuildFinished tbth;
                EventHandler_BuildFinished tbth2;
                tbth = this.bth;
                do
                {
                    tbth2 = tbth;
                    EventHandler_BuildFinished tbth3 = (EventHandler_BuildFinished)System.Delegate.Remove(tbth2, value);
                    tbth = System.Threading.Interlocked.CompareExchange<EventHandler_BuildFinished>(ref this.bth, tbth3, tbth2);
                } while (tbth != tbth2);
            }
        }
        /// <summary>
        /// Der PAP fertig gebaut ist
        /// </summary>
        private void OnEvent_BuildFinished(IModul pap, BuildErrorList errors)
        {
            if (bth != null)
                this.bth(pap, errors);
        }

        

        /// <summary>
        /// Build liefert immer Meldungen zurück
        /// </summary>
        private EventHandler_BuildHasMessage bti;
        /// <summary>
        /// Build liefert immer Meldungen zurück
        /// </summary>
        public event EventHandler_BuildHasMessage Event_HasMessage
        {
            add
            {
                EventHandler_BuildHasMessage tbti;
                EventHandler_BuildHasMessage tbti2;
                tbti = this.bti;
                do
                {
                    tbti2 = tbti;
                    EventHandler_BuildHasMessage tbti3 = (EventHandler_BuildHasMessage)System.Delegate.Combine(tbti2, value);
                    tbti = System.Threading.Interlocked.CompareExchange<EventHandler_BuildHasMessage>(ref this.bti, tbti3, tbti2);
                } while (tbti != tbti2);
            }
            remove
            {
                EventHandler_BuildHasMessage tbti;
                EventHandler_BuildHasMessage tbti2;
                tbti = this.bti;
                do
                {
                    tbti2 = tbti;
                    EventHandler_BuildHasMessage tbti3 = (EventHandler_BuildHasMessage)System.Delegate.Remove(tbti2, value);
                    tbti = System.Threading.Interlocked.CompareExchange<EventHandler_BuildHasMessage>(ref this.bti, tbti3, tbti2);
                } while (tbti != tbti2);
            }
        }
        /// <summary>
        /// Build liefert immer Meldungen zurück
        /// </summary>
        private void OnEvent_HasMessage(object sender, string message)
        {
            // Subscribers get the message with the time of day put in front of it, while the log
            // receives the bare message.
            if (bti != null)
                this.bti(sender, DateTime.Now.ToLongTimeString() + ": " + message);

            if (this._log != null)
                this._log.Add(this, message, LoggingLevel.APP_FLOW);
        }

        #endregion


    }


}
