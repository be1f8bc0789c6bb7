/*
 * Keeps five flags for an item (connection allowed, connection not allowed, highlight, normal and
 * select) and mirrors them as a letter string such as "AHS", where normal has no letter and shows
 * as the empty string. A Status reads that string once from a DataRow's STATUS column, from an
 * IDataItemElement's Value, or from another Status. Each later write goes back to the same row or
 * element through writeString. Each flag is a StatusElement that remembers whether its value
 * flipped, which lets Merge copy only changed flags onto another status. The file also holds
 * RoutingGridPoint, a serializable grid cell with routing values, and two small data holders.
 */
using System.Data;
using System.Drawing.Text;
using System.Text;
using System.Xaml;
using System;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Interfaces;
using System.Collections.Generic;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Die Klasse Status besitzt die Flags für das Item.
    /// </summary>
    public class Status : iStatus
    {
        #region Eigencshaften
        /// <summary>
        /// Ruft den neuen Status als String ab
        /// </summary>
        public string NewStatusString
        {
            // Calling writeString here rebuilds the string from the current flags. As a side
            // effect it also writes that string into the bound DataRow or IDataItemElement, if
            // there is one.
            get { 
                writeString();
                return _NewStatusString;
            }
        }
        /// <summary>
        /// Setzt oder liest den Status als Bool, ob die Verbindung erlaubt ist.
        /// </summary>
        public bool Status_ConnectionAllowed
        {
            // Setting true also clears ConnectionNotAllowed; setting false leaves the other flag
            // unchanged, so both can end up false. An equal value returns early without touching
            // Changed or writing the string.
            set { if (StatusE_ConnectionAllowed.Value != value) { StatusE_ConnectionAllowed.Value = value; if (value) { StatusE_ConnectionNotAllowed.Value = false; } writeString(); } }
            get { return StatusE_ConnectionAllowed.Value; }
        }
        /// <summary>
        /// Setzt oder liest den Status als Bool, ob die Verbindung nicht erlaubt ist.
        /// </summary>
        public bool Status_ConnectionNotAllowed
        {
            // Mirror of Status_ConnectionAllowed: true clears ConnectionAllowed, false clears
            // nothing.
            set { if (StatusE_ConnectionNotAllowed.Value != value) { StatusE_ConnectionNotAllowed.Value = value; if (value) { StatusE_ConnectionAllowed.Value = false; } writeString(); } }
            get { return StatusE_ConnectionNotAllowed.Value; }
        }
        /// <summary>
        /// Setzt oder liest den Status als Bool, ob der Port höhrlighted werden soll.
        /// </summary>
        public bool Status_Highlight
        {
            // True clears Normal but keeps Select, so highlight and select can coexist (the test
            // expects "HS"). False does not restore Normal, so all flags may end up false.
            set { if (StatusE_Highlight.Value != value) { StatusE_Highlight.Value = value; if (value) { StatusE_Normal.Value = false; } writeString(); } }
            get { return StatusE_Highlight.Value; }
        }
        /// <summary>
        /// Setzt oder liest den Status als Bool, ob der Port normal gezeichnet werden soll.
        /// </summary>
        public bool Status_Normal
        {
            // True clears both Highlight and Select, the only setter here that clears two flags;
            // false leaves the others alone.
            set { if (StatusE_Normal.Value != value) { StatusE_Normal.Value = value; if (value) { StatusE_Highlight.Value = false; StatusE_Select.Value = false; } writeString(); } }
            get { return StatusE_Normal.Value; }
        }
        /// <summary>
        /// Setzt oder liest den Status als Bool, ob der Port ausgewählt wurde.
        /// </summary>
        public bool Status_Select
        {
            // True clears Normal only; Highlight stays as it is.
            set { if (StatusE_Select.Value != value) { StatusE_Select.Value = value; if (value) { StatusE_Normal.Value = false; } writeString(); } }
            get { return StatusE_Select.Value; }
        }
        /// <summary>
        /// Gibt an, ob das zugehörige IDataItemElement geändert wurde.
        /// </summary>
        public bool HasChanges
        {
            // Reports the change state of the bound IDataItemElement, separate from the per-flag
            // Changed marks. _ItemElement is only assigned by the two IDataItemElement
            // constructors.
            get { return _ItemElement.IsChanged; }
        }
        #endregion
        #region Attribute
        /// <summary>
        /// Cleared by writeString while it assigns _ItemElement.Value, so the Event_ValueChanged
        /// handler ignores a change this class made itself and re-reads only other edits.
        /// </summary>
        private bool _EnableEventValueChange = true;
        private List<StatusElement> elementList = new List<StatusElement>();
        private StatusElement StatusE_ConnectionAllowed = new StatusElement("ConnectionAllowed", "A");
        private StatusElement StatusE_ConnectionNotAllowed = new StatusElement("ConnectionNotAllowed", "N");
        private StatusElement StatusE_Highlight = new StatusElement("Highlight", "H");
        /// <summary>
        /// Normal has an empty short name, so it never appears in the status string; an empty
        /// string is read back as Normal.
        /// </summary>
        private StatusElement StatusE_Normal = new StatusElement("Normal", "");
        private StatusElement StatusE_Select = new StatusElement("Select", "S");
        private DataRow _Row;
        private IDataItemElement _ItemElement;
        private Action<object> _ChangeDelegate;
        /// <summary>
        /// Last string built by writeString; it is refreshed only when writeString runs.
        /// </summary>
        private string _NewStatusString;
        #endregion
        #region Konstruktoren

        /// <summary>
        /// Initialisiert den StatusString ohne Referenz.
        /// </summary>
        public Status()
        {
            // An empty string sets no letter flag, so readString falls back to Normal. The value
            // flips made in readString mark Changed, and ClearChangedFlags resets those marks so a
            // new status starts unchanged.
            readString("");
            ClearChangedFlags();
            _ItemElement = null;
            _Row = null;
        }

        /// <summary>
        /// Initialisiert den StatusString aus einer Datenbank.
        /// </summary>
        public Status(DataRow aktRow)
        {
            // _Row is assigned before readString so that the normalized string readString writes
            // back lands in the STATUS column. For example, a stored "SA" is rewritten as "AS".
            // The cast requires the column to hold a string.
            _Row = aktRow;
            readString((string)_Row["STATUS"]);
            ClearChangedFlags();
            _ItemElement = null;
        }
        /// <summary>
        /// Liest den Status von dem IDataItemElement bzw. schreibt auf.
        /// </summary>
        public Status(IDataItemElement itemElement)
        {
            // The element is assigned before readString, so the normalized string is written back
            // into its Value. The handler is subscribed afterwards, and _EnableEventValueChange is
            // false during that write in any case.
            _ChangeDelegate = _ItemElement_Event_ValueChanged;
            _ItemElement = itemElement;
            readString((string)_ItemElement.Value);
            _ItemElement.Event_ValueChanged += _ChangeDelegate;
            ClearChangedFlags();
            _Row = null;
        }
        /// <summary>
        /// Liest den Status von dem IDataItemElement bzw. schreibt auf. Bei clearFlags == false, werden Unterschiede im Vergleich zum InitialValue gesetzt.
        /// </summary>
        public Status(IDataItemElement itemElement, bool clearFlags)
        {
            _ChangeDelegate = _ItemElement_Event_ValueChanged;
            _ItemElement = itemElement;
            // With clearFlags true this behaves like the single-argument constructor.
            if (clearFlags == true)
            {
                readString((string)_ItemElement.Value);
                ClearChangedFlags();
            }
            else
            {
                // Flags come from Value, while Changed marks come from comparing against
                // InitialValue. For example, InitialValue "A" and Value "AS" leave every mark
                // false except Select's. ClearChangedFlags is not called, so these marks survive
                // for Merge.
                readStringWithRecoverChanges((string)_ItemElement.Value, (string)_ItemElement.InitialValue);
            }
            _ItemElement.Event_ValueChanged += _ChangeDelegate;
            _Row = null;
        }

        /// <summary>
        /// Initialisiert den Status als Kopie des Status des StatusItems.
        /// </summary>
        public Status(StatusItem statusItem)
        {
            // Cast to Status, so the StatusItem's Status must be this class. copyStatus runs while
            // _Row and _ItemElement are still null, so its writeString only updates
            // _NewStatusString.
            copyStatus((Status)statusItem.Status);
            _ItemElement = null;
            _Row = null;
        }
        /// <summary>
        /// Initialisiert den Status als Kopie des übergebenen Status.
        /// </summary>
        public Status(iStatus status)
        {
            // Any iStatus that is not a Status makes the cast throw InvalidCastException.
            copyStatus((Status)status);
            _ItemElement = null;
            _Row = null;
        }
        #endregion

        /// <summary>
        /// Resets all five Changed marks without touching values. Constructors call it after
        /// readString because readString's reset-then-set pass marks flags Changed even when the
        /// string equals the previous one.
        /// </summary>
        public void ClearChangedFlags()
        {
            StatusE_ConnectionAllowed.Changed = false;
            StatusE_ConnectionNotAllowed.Changed = false;
            StatusE_Highlight.Changed = false;
            StatusE_Normal.Changed = false;
            StatusE_Select.Changed = false;
        }

        /// <summary>
        /// Each Changed is copied after its Value because the Value setter sets Changed to true
        /// whenever the value flips, which would otherwise replace the copied mark.
        /// </summary>
        private void copyStatus(Status status)
        {
            StatusE_ConnectionAllowed.Value = status.StatusE_ConnectionAllowed.Value;
            StatusE_ConnectionAllowed.Changed = status.StatusE_ConnectionAllowed.Changed;

            StatusE_ConnectionNotAllowed.Value = status.StatusE_ConnectionNotAllowed.Value;
            StatusE_ConnectionNotAllowed.Changed = status.StatusE_ConnectionNotAllowed.Changed;

            StatusE_Highlight.Value = status.StatusE_Highlight.Value;
            StatusE_Highlight.Changed = status.StatusE_Highlight.Changed;

            StatusE_Normal.Value = status.StatusE_Normal.Value;
            StatusE_Normal.Changed = status.StatusE_Normal.Changed;

            StatusE_Select.Value = status.StatusE_Select.Value;
            StatusE_Select.Changed = status.StatusE_Select.Changed;

            // A source with no flag set is turned into Normal without marking it changed, so the
            // copy has at least one flag.
            if (StatusE_ConnectionAllowed.Value == false &&
                StatusE_ConnectionNotAllowed.Value == false &&
                StatusE_Highlight.Value == false &&
                StatusE_Normal.Value == false &&
                StatusE_Select.Value == false)
            {
                StatusE_Normal.Value = true;
                StatusE_Normal.Changed = false;
            }
            writeString();
        }
        /// <summary>
        /// Liest den übergebenen zustandsstring und rechnet entsprechend die Flags.
        /// </summary>
        /// <param name="zustandsstring"></param>
        private void readString(string zustandsstring)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();

            // All flags, Normal included, are reset first so that letters absent from the new
            // string are cleared. Normal is turned back on below only when no letter matched.
            StatusE_ConnectionAllowed.Value = false;
            StatusE_ConnectionNotAllowed.Value = false;
            StatusE_Highlight.Value = false;
            StatusE_Normal.Value = false;
            StatusE_Select.Value = false;

            // Characters other than A, N, H and S fall through the switch and are ignored, so "AX"
            // reads as ConnectionAllowed alone. The setters' exclusion rules are not applied here,
            // so "AN" sets both connection flags.
            foreach (byte b in ascii.GetBytes(zustandsstring))
            {
                switch (b)
                {
                    case 65://A // Verbindung ist erlaubt.
                        {
                            StatusE_ConnectionAllowed.Value = true;
                            break;
                        }
                    case 78://N // Verbindung ist nicht erlaubt.
                        {
                            StatusE_ConnectionNotAllowed.Value = true;
                            break;
                        }
                    case 72://H // Highlight
                        {
                            StatusE_Highlight.Value = true;
                            break;
                        }
                    case 83://S // Selected
                        {
                            StatusE_Select.Value = true;
                            break;
                        }
                }
            }
            // Normal.Changed is forced false here, but the other flags keep whatever Changed marks
            // the reset and reassignment left; callers clear them where needed.
            if (StatusE_ConnectionAllowed.Value == false &&
                StatusE_ConnectionNotAllowed.Value == false &&
                StatusE_Highlight.Value == false &&
                StatusE_Normal.Value == false &&
                StatusE_Select.Value == false)
            {
                StatusE_Normal.Value = true;
                StatusE_Normal.Changed = false;
            }
            writeString();
        }

        /// <summary>
        /// Liest den übergebenen zustandsstring und rechnet entsprechend die Flags.
        /// </summary>
        /// <param name="zustandsstring"></param>
        private void readStringWithRecoverChanges(string zustandsstring, string zustandsstringAlt)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();

            // The *Alt locals hold the flags decoded from InitialValue. NormalAlt starts true and
            // is cleared by any character at all, so it stays true only for an empty string.
            bool ConAllocAlt = false;
            bool ConNotAllocAlt = false;
            bool HighlightAlt = false;
            bool SelectAlt = false;
            bool NormalAlt = true;
            foreach (byte b in ascii.GetBytes(zustandsstringAlt))
            {
                NormalAlt = false;
                switch (b)
                {
                    case 65://A // Verbindung ist erlaubt.
                        {
                            ConAllocAlt = true;
                            break;
                        }
                    case 78://N // Verbindung ist nicht erlaubt.
                        {
                            ConNotAllocAlt = true;
                            break;
                        }
                    case 72://H // Highlight
                        {
                            HighlightAlt = true;
                            break;
                        }
                    case 83://S // Selected
                        {
                            SelectAlt = true;
                            break;
                        }
                }
            }

            bool ConAlloc = false;
            bool ConNotAlloc = false;
            bool Highlight = false;
            bool Select = false;
            bool NormalNacher = true;

            foreach (byte b in ascii.GetBytes(zustandsstring))
            {
                // Unlike readString, any character, recognised or not, clears NormalNacher. So "X"
                // gives Normal false here but Normal true in readString.
                NormalNacher = false;
                switch (b)
                {
                    case 65://A // Verbindung ist erlaubt.
                        {
                            ConAlloc = true;
                            break;
                        }
                    case 78://N // Verbindung ist nicht erlaubt.
                        {
                            ConNotAlloc = true;
                            break;
                        }
                    case 72://H // Highlight
                        {
                            Highlight = true;
                            break;
                        }
                    case 83://S // Selected
                        {
                            Select = true;
                            break;
                        }
                }
            }
            // Each Value is assigned first and its Changed overwritten afterwards, since the Value
            // setter may itself set Changed. The mark ends up true only when the old and new
            // decoded flags differ.
            StatusE_ConnectionAllowed.Value = ConAlloc;
            StatusE_ConnectionAllowed.Changed = false;
            if (ConAlloc != ConAllocAlt)
            {
                StatusE_ConnectionAllowed.Changed = true;
            }

            StatusE_ConnectionNotAllowed.Value = ConNotAlloc;
            StatusE_ConnectionNotAllowed.Changed = false;
            if (ConNotAlloc != ConNotAllocAlt)
            {
                StatusE_ConnectionNotAllowed.Changed = true;
            }

            StatusE_Highlight.Value = Highlight;
            StatusE_Highlight.Changed = false;
            if (Highlight != HighlightAlt)
            {
                StatusE_Highlight.Changed = true;
            }

            StatusE_Select.Value = Select;
            StatusE_Select.Changed = false;
            if (Select != SelectAlt)
            {
                StatusE_Select.Changed = true;
            }

            StatusE_Normal.Value = NormalNacher;
            StatusE_Normal.Changed = false;
            if (NormalNacher != NormalAlt)
            {
                StatusE_Normal.Changed = true;
            }
            writeString();
        }
        /// <summary>
        /// Schreibt die Flags in den Statusstring oder in das IDataItemElement
        /// </summary>
        private void writeString()
        {
            // Letters are appended in the fixed order A, N, H, S regardless of input order, and
            // Normal adds nothing, so the result is a normalized form of the flags.
            string zustandsstring = "";
            if (StatusE_ConnectionAllowed.Value == true)
                zustandsstring += StatusE_ConnectionAllowed.ShortName;
            if (StatusE_ConnectionNotAllowed.Value == true)
                zustandsstring += StatusE_ConnectionNotAllowed.ShortName;
            if (StatusE_Highlight.Value == true)
                zustandsstring += StatusE_Highlight.ShortName;
            if (StatusE_Select.Value == true)
                zustandsstring += StatusE_Select.ShortName;

            // A bound DataRow takes precedence over an IDataItemElement; with neither bound, only
            // _NewStatusString is updated.
            if (_Row != null)
            {
                _Row["STATUS"] = zustandsstring;
            }
            else if (_ItemElement != null)
            {
                // The flag brackets the assignment so that a ValueChanged raised by it does not
                // make the handler re-read the string just written.
                _EnableEventValueChange = false;
                _ItemElement.Value = zustandsstring;
                _EnableEventValueChange = true;
            }
            _NewStatusString = zustandsstring;
        }
        private void _ItemElement_Event_ValueChanged(object sender)
        {
            // Other changes to the element's Value re-read the flags and drop all Changed marks,
            // so a later Merge sees no changes from such an edit.
            if (_EnableEventValueChange == true)
            {
                readString((string)_ItemElement.Value);
                ClearChangedFlags();
            }
        }
        /// <summary>
        /// Prueft ob der Übergebene Status all seine Flags gesetzt hat die dieser Status auch besitzt.
        /// </summary>
        /// <param name="status"></param>
        public bool Contains(iStatus status)
        {
            // Subset test: the result stays true unless the argument has a flag set that this
            // status lacks, and flags set only here do not matter. For example, this "AH" contains
            // "A" but not "S". A Normal argument is contained only if Normal is also set here.
            bool retVal = true;
            Status _status = status as Status;
            if (_status.StatusE_ConnectionAllowed.Value == true &&
                this.StatusE_ConnectionAllowed.Value == false)
                retVal = false;
            if (_status.StatusE_ConnectionNotAllowed.Value == true &&
                this.StatusE_ConnectionNotAllowed.Value == false)
                retVal = false;
            if (_status.StatusE_Highlight.Value == true &&
                this.StatusE_Highlight.Value == false)
                retVal = false;
            if (_status.StatusE_Normal.Value == true &&
                this.StatusE_Normal.Value == false)
                retVal = false;
            if (_status.StatusE_Select.Value == true &&
                this.StatusE_Select.Value == false)
                retVal = false;

            return retVal;
        }

        /// <summary>
        /// Besorgt sich den Aktuellen Status als String.
        /// </summary>
        public string GetActualStatusString()
        {
            // The order sets priority: ConnectionNotAllowed, then ConnectionAllowed, then Select,
            // then Highlight. Normal's FullName is the fallback even when Normal itself is false.
            // For example, flags A, H and S give ConnectionAllowed's FullName.
            if (Status_ConnectionNotAllowed) return StatusE_ConnectionNotAllowed.FullName;
            if (Status_ConnectionAllowed) return StatusE_ConnectionAllowed.FullName;
            if (Status_Select) return StatusE_Select.FullName;
            if (Status_Highlight) return StatusE_Highlight.FullName;
            return StatusE_Normal.FullName;
        }

        public void Merge(iStatus oldStatus)
        {
            // Only flags marked Changed here are pushed through oldStatus's setters, so their
            // exclusion rules run in this order. For example, Highlight changed to true followed
            // by Normal changed to true leaves oldStatus with Normal set and Highlight cleared.
            // The final writeString refreshes this status, not oldStatus.
            if (StatusE_ConnectionAllowed.Changed == true) oldStatus.Status_ConnectionAllowed = StatusE_ConnectionAllowed.Value;
            if (StatusE_ConnectionNotAllowed.Changed == true) oldStatus.Status_ConnectionNotAllowed = StatusE_ConnectionNotAllowed.Value;
            if (StatusE_Highlight.Changed == true) oldStatus.Status_Highlight = StatusE_Highlight.Value;
            if (StatusE_Normal.Changed == true) oldStatus.Status_Normal = StatusE_Normal.Value;
            if (StatusE_Select.Changed == true) oldStatus.Status_Select = StatusE_Select.Value;
            writeString();
        }

        /// <summary>
        /// Gibt den aktuellen Status als String zurück.
        /// </summary>
        public override string ToString()
        {
            // Builds the same letters as writeString but writes to no row or element, so calling
            // it changes nothing.
            string zustandsstring = "";
            if (StatusE_ConnectionAllowed.Value == true)
                zustandsstring += StatusE_ConnectionAllowed.ShortName;
            if (StatusE_ConnectionNotAllowed.Value == true)
                zustandsstring += StatusE_ConnectionNotAllowed.ShortName;
            if (StatusE_Highlight.Value == true)
                zustandsstring += StatusE_Highlight.ShortName;
            if (StatusE_Select.Value == true)
                zustandsstring += StatusE_Select.ShortName;
            
            return zustandsstring;
        }

        #region Test

        [NUnit.Framework.TestFixture]
        private class Test_Status
        {
            [NUnit.Framework.Test]
            public void Test_Status_ToString()
            {
                // A fresh Status is Normal, and setting the three flags clears Normal, giving
                // "AHS".
                Status status = new Status();
                status.Status_ConnectionAllowed = true;
                status.Status_Highlight = true;
                status.Status_Select = true;

                NUnit.Framework.Assert.AreEqual("AHS", status.ToString(), "ConnectionAllowed wird nicht korrekt zurückgegeben");

                // Setting ConnectionNotAllowed clears ConnectionAllowed, so the string becomes
                // "NHS". The repeated true assignments are equal values and change nothing.
                status.Status_ConnectionNotAllowed = true;
                status.Status_Highlight = true;
                status.Status_Select = true;

                NUnit.Framework.Assert.AreEqual("NHS", status.ToString(), "ConnectionNotAllowed wird nicht korrekt zurückgegeben");

                // Clearing ConnectionNotAllowed leaves neither connection flag set, giving "HS".
                status.Status_ConnectionNotAllowed = false;
                status.Status_Highlight = true;
                status.Status_Select = true;

                NUnit.Framework.Assert.AreEqual("HS", status.ToString(), "Select wird nicht korrekt zurückgegeben");

                status.Status_Highlight = true;
                status.Status_Select = false;

                NUnit.Framework.Assert.AreEqual("H", status.ToString(), "Highlight wird nicht korrekt zurückgegeben");

                // With Highlight cleared no flag remains, not even Normal. ToString still yields
                // the empty string because Normal has no letter anyway.
                status.Status_Highlight = false;

                NUnit.Framework.Assert.AreEqual(status.ToString(), string.Empty, "Normal wird nicht korrekt (leerstring) zurückgegeben");
            }
            [NUnit.Framework.Test]
            public void Test_GetActualStatusString()
            {
                Status status = new Status();
                status.Status_ConnectionAllowed = true;
                status.Status_Highlight = true;
                status.Status_Select = true;

                // ConnectionNotAllowed is false, so the ConnectionAllowed check wins over Select
                // and Highlight.
                NUnit.Framework.Assert.AreEqual(
                    status.GetActualStatusString(), status.StatusE_ConnectionAllowed.FullName
                    , "ConnectionAllowed wird nicht korrekt zurückgegeben");

                status.Status_ConnectionNotAllowed = true;
                status.Status_Highlight = true;
                status.Status_Select = true;

                NUnit.Framework.Assert.AreEqual(
                    status.GetActualStatusString(), status.StatusE_ConnectionNotAllowed.FullName
                    , "ConnectionNotAllowed wird nicht korrekt zurückgegeben");

                status.Status_ConnectionNotAllowed = false;
                status.Status_Highlight = true;
                status.Status_Select = true;

                NUnit.Framework.Assert.AreEqual(
                    status.GetActualStatusString(), status.StatusE_Select.FullName
                    , "Select wird nicht korrekt zurückgegeben");

                status.Status_Highlight = true;
                status.Status_Select = false;

                NUnit.Framework.Assert.AreEqual(
                    status.GetActualStatusString(), status.StatusE_Highlight.FullName, 
                    "Highlight wird nicht korrekt zurückgegeben");

                status.Status_Highlight = false;

                // All flags are false here, yet the method falls through to Normal's FullName.
                NUnit.Framework.Assert.AreEqual(
                    status.GetActualStatusString(), status.StatusE_Normal.FullName, 
                    "Normal wird nicht korrekt (leerstring) zurückgegeben");
            }
        }
        #endregion
    }
    /// <summary>
    /// Pairs one flag with a changed mark. FullName is what GetActualStatusString returns, and
    /// ShortName is the letter used in the status string.
    /// </summary>
    public class StatusElement
    {
        public StatusElement(string fullName, string shortName)
        {
            _FullName = fullName;
            _ShortName = shortName;
            _Value = false;
            _Changed = false;
        }

        #region Eigenschaften
        public bool Value
        {
            get { return _Value; }
            // Changed is set only when the value actually differs and is never reset here, so
            // assigning the same value leaves it untouched. Status writes Changed directly to copy
            // or clear marks.
            set { if (_Value != value) { _Value = value; _Changed = true; } }
        }
        public bool Changed
        {
            get { return _Changed; }
            set { _Changed = value; }
        }
        public string FullName
        {
            get { return _FullName; }
        }
        public string ShortName
        {
            get { return _ShortName; }
        }
        #endregion
        #region Attribute
        private bool _Value;
        private bool _Changed;
        private string _FullName;
        private string _ShortName;
        #endregion
    }
    /// <summary>
    /// Holds one routing grid cell's state; marked Serializable, so its fields are serialized with
    /// it.
    /// </summary>
    [Serializable()]
    public class RoutingGridPoint
    {
        #region Properties
        public Byte Value
        {
            get { return this._Value; }
            // Assigning Value, even 0, also marks ValueSet, so a stored 0 can be told apart from
            // no value.
            set { this._Value = value; this._ValueSet = true; }
        }
        public int PerimeterValue
        {
            get { return this._PerimeterValue; }
            set { this._PerimeterValue = value; }
        }
        public bool CollisionWithActivePort { get; set; }
        public bool CollisionOriginal
        {
            get { return this._CollisionOriginal; }
            // Setting the original collision state also overwrites the current Collision.
            // Collision can then change on its own and is reset by assigning CollisionOriginal
            // again.
            set { this._CollisionOriginal = value; this._Collision = value; }
        }
        public bool Collision
        {
            get { return this._Collision; }
            set { this._Collision = value; }
        }
        public bool KeepAtReroute
        {
            get { return this._KeepAtReroute; }
            set { this._KeepAtReroute = value; }
        }
        public bool EraseOnlyValue
        {
            get { return this._EraseOnlyValue; }
            set { this._EraseOnlyValue = value; }
        }
        public bool ValueSet
        {
            get { return this._ValueSet; }
            // Clearing ValueSet also resets Value to 0; setting it true keeps the current Value.
            set { if (value == false) { this._Value = 0; } this._ValueSet = value; }
        }
        public List<int> Nets
        {
            get { return this._Nets; }
            set { this._Nets = value; }
        }
        public Cyvofen.Core.Graphic.GridPoint Gridpoint
        {
            get { return this._GridPoint; }
            set { this._GridPoint = value; }
        }
        #endregion
        #region Fields
        private Byte _Value;
        private int _PerimeterValue;
        private bool _CollisionOriginal;
        private bool _Collision;
        private bool _KeepAtReroute;
        private bool _EraseOnlyValue;
        private bool _ValueSet;
        /// <summary>
        /// Each point starts with its own empty Nets list.
        /// </summary>
        private List<int> _Nets = new List<int>();
        private Cyvofen.Core.Graphic.GridPoint _GridPoint;
        #endregion
        public RoutingGridPoint()
        {
            // The point starts at 0,0, so Gridpoint is not null after construction.
            this._GridPoint = new Cyvofen.Core.Graphic.GridPoint(0, 0);
        }
        public RoutingGridPoint(int x, int y)
        {
            this._GridPoint = new Cyvofen.Core.Graphic.GridPoint(x, y);
        }
        public RoutingGridPoint(double x, double y)
        {
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 gives 2 and
            // 3.5 gives 4, unlike a cast, which truncates.
            this._GridPoint = new Cyvofen.Core.Graphic.GridPoint(Convert.ToInt32(x), Convert.ToInt32(y));
        }
        public RoutingGridPoint(Byte value, int X, int Y)
        {
            // Going through the Value property marks ValueSet true.
            this.Value = value;
            this._GridPoint = new Cyvofen.Core.Graphic.GridPoint(X, Y);
        }
    }
    /// <summary>
    /// Plain holder of an X/Y offset and a target GridPoint, with no logic.
    /// </summary>
    class ProcessData
    {
        public int OffSetX { get; set; }
        public int OffSetY { get; set; }
        public Cyvofen.Core.Graphic.GridPoint Target { get; set; }
    }
    /// <summary>
    /// Pairs a Thread with its routerData as public fields.
    /// </summary>
    class QueueData
    {
        public System.Threading.Thread Thread;
        public routerData RouterData;
    }
}
