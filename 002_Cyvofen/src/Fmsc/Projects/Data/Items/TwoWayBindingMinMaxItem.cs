/*
 * Wraps a verification data element as an integer that a UI can bind to in both directions,
 * checked against a Min/Max range. The TextValue setter parses a string and writes it to both the
 * element's VerificationValue and its Value, then raises change notifications; the getter turns
 * Value back into a string. The Min and Max setters rebuild the "min-max" tooltip and raise a
 * notification with an empty name, and Max also sets TextValueMaxLength to its digit count. Range
 * checks run through the IDataErrorInfo indexer and IsValueValid, and both store their result in
 * Error. A nested NUnit fixture covers round trips and the range bounds.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;


namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class TwoWayBindingMinMaxItem : IDataErrorInfo, ITwoWayBindingMinMaxItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Read from the assembly's embedded resources once, when the type is first used; each
        /// instance passes this same stream to its own ErrorConfig.
        /// </summary>
        private static System.IO.Stream errStream =
            System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Source of the Error objects wrapped in FE_ErrorException when TextValue cannot be read
        /// (code 1) or cannot be parsed (code 2).
        /// </summary>
        ErrorConfig _EC =
            new ErrorConfig(errStream, "CallaTia", 100);

        /// <summary>
        /// Code reaches Value by casting to IDataItemElement, so the element passed in must
        /// implement that interface as well.
        /// </summary>
        IVerificationValue _Data;
        string _ToolTipMessage;
        int _TextValueMaxLength;

        /// <summary>
        /// These are short codes, not readable messages; they become the error text for TextValue
        /// above Max or below Min.
        /// </summary>
        private string ValueToSmall = "VTS";
        private string ValueToBig = "VTB";
        /// <summary>
        /// Both bounds start at 0, so until they are set any nonzero value is out of range: an
        /// element holding 10 gives IsValueValid false, since 10 &gt; 0.
        /// </summary>
        int _Min;
        int _Max;
        /// <summary>
        /// Holds the result of the most recent IsValid call; Error returns it without checking
        /// again.
        /// </summary>
        string _Error;

        public TwoWayBindingMinMaxItem(IVerificationValue dataItemElement)
        {
            _Data = dataItemElement;
        }
        

        /// <summary>
        /// Raised only when a handler is attached, so a null event is never invoked.
        /// </summary>
        private void OnPropertyChanged (string property)
        {
            if (PropertyChanged != null)
            {
             PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public int Value
        {
            // Reads from the element on every call, with no cached copy, and unboxes it to int.
            get { return (int)((IDataItemElement)_Data).Value; }
        }

        public string ToolTipMessage
        {
            get { return _ToolTipMessage; }
        }

        /// <summary>
        /// Called by both the Min and Max setters so the tooltip stays current; Min 9 and Max 40
        /// give "9-40".
        /// </summary>
        void setToolTipMessage()
        {
            this._ToolTipMessage = this._Min + "-" + this._Max;
            this.OnPropertyChanged("ToolTipMessage");
        }
        public int TextValueMaxLength
        {
            get
            {
                return this._TextValueMaxLength;
            }
            set
            {
                this._TextValueMaxLength = value;
                this.OnPropertyChanged("TextValueMaxLength");
            }
        }

        public int Min
        {
            get { return this._Min; }
            set 
            { 
                this._Min = value;
                setToolTipMessage();
                // An empty property name tells bindings that every property may have changed, so
                // they query the indexer and IsValueValid again.
                OnPropertyChanged(string.Empty);
            }
        }

        public int Max
        {
            get { return this._Max; }
            set 
            { 
                this._Max = value;
                // Counts the characters of Max: 2348 gives 4, and -5 gives 2 because the sign is
                // counted; this replaces any value set directly earlier.
                this.TextValueMaxLength = (this._Max.ToString()).Length;
                setToolTipMessage();
                OnPropertyChanged(string.Empty);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Error
        {
            get { return this._Error;}
        }

        public bool IsValueValid
        {
            // Runs the TextValue check, which also updates Error; a null result means the value is
            // in range.
            get { return this.IsValid("TextValue") == null; }
        }

        /// <summary>
        /// Only "TextValue" is checked; for any other name the switch does nothing, and the
        /// previously stored _Error is returned again.
        /// </summary>
        private string IsValid(string propertyName)
        {
            switch (propertyName)
            {
                case "TextValue":
                    this._Error = null;
                    // Max is tested before Min and both bounds are inclusive: with Min 9 and Max
                    // 40, both 9 and 40 pass, 41 gives the too-big code and 8 gives the too-small
                    // code.
                    if (System.Convert.ToInt32(this.TextValue) > this.Max)
                    {
                        this._Error = this.ValueToBig;
                    }
                    else if (System.Convert.ToInt32(this.TextValue) < this.Min)
                    {
                        this._Error = this.ValueToSmall;
                    }
                    break;
            }
            return this._Error;
        }

        /// <summary>
        /// The IDataErrorInfo indexer that bindings query by property name; it returns null when
        /// there is no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                string msg = this.IsValid(propertyName);
                return msg;
            }
        }

        public string TextValue
        {
            get
            {
                string output = string.Empty;
                try
                {
                    // If the cast fails, either because the element is not an IDataItemElement or
                    // because Value is not a boxed int, the exception is caught and replaced by
                    // FE_ErrorException code 1.
                    output = System.Convert.ToString((int)((IDataItemElement)_Data).Value);
                }
                catch (System.Exception)
                {
                    throw new FE_ErrorException(new Error(_EC, 1, 1));
                }
                return output;
            }
            set
            {
                int number = 0;
                // int.TryParse rejects input such as "a", "," or "."; those throw code 2 and leave
                // the element unchanged. The range is not checked here, so "41" is stored even
                // when Max is 40, and only IsValueValid reports the problem.
                if (int.TryParse(value, out number))
                {
                    // VerificationValue is written before Value; Test_TextValue expects the two to
                    // be equal afterwards.
                    _Data.VerificationValue = Tools.StringToInteger(value);
                    ((IDataItemElement)_Data).Value = number;
                    // Min, Max and ToolTipMessage are not affected by a new value, so only these
                    // three properties are announced.
                    this.OnPropertyChanged("Value");
                    this.OnPropertyChanged("TextValue");
                    this.OnPropertyChanged("IsValueValid");
                }
                else
                {
                    throw new FE_ErrorException(new Error(_EC, 2, 1));
                }
            }
        }

        #region Unit-Tests

        /// <summary>
        /// The fixture is nested and private and is compiled with the class, so the assembly needs
        /// a reference to NUnit.
        /// </summary>
        [NUnit.Framework.TestFixture() ]
        private class Test_TwoWayBindingMinMaxItem
        {
            [NUnit.Framework.Test()]
            public void Test_TwoWayBindingMinMax()
            {

                // Checks that the constructor reads the element's initial value and that TextValue
                // and Value stay in step after each set.
                DataItemElementVerificationValue dataItemElement = new DataItemElementVerificationValue("test", 12);
                TwoWayBindingMinMaxItem objekt = new TwoWayBindingMinMaxItem(dataItemElement);
                NUnit.Framework.Assert.AreEqual(12, Int32.Parse(objekt.TextValue),
                    "Fehlerhafte Zuordnung des übergebenen DataItemElements");
                NUnit.Framework.Assert.AreEqual(12, objekt.Value,
                    "Fehlerhafte Zuordnung des übergebenen DataItemElements");

                objekt.TextValue = "20";
                NUnit.Framework.Assert.AreEqual("20", objekt.TextValue,
                    "Get oder Set von Value fehlerhaft");
                objekt.TextValue = "5123";
                NUnit.Framework.Assert.AreEqual("5123", objekt.TextValue,
                    "Get oder Set von Value fehlerhaft");
                NUnit.Framework.Assert.AreEqual(5123, objekt.Value,
                    "Get oder Set von RawValue fehlerhaft");
                
                NUnit.Framework.Assert.AreEqual(dataItemElement.Value, Int32.Parse(objekt.TextValue),
                    "Fehlerhafte Zuordnung des übergebenen DataItemElements");
            }

            [NUnit.Framework.Test()]
            public void Test_Min()
            {
                // The element's value is 0 and has no effect here; the test checks only that Min
                // returns what was set.
                DataItemElementVerificationValue dataItemElement = new DataItemElementVerificationValue("test", 0);
                TwoWayBindingMinMaxItem objekt = new TwoWayBindingMinMaxItem(dataItemElement);
                objekt.Min = 12;
                NUnit.Framework.Assert.AreEqual(12, objekt.Min,
                    "Get oder Set von Min fehlerhaft");
                objekt.Min = 2342;
                NUnit.Framework.Assert.AreEqual(2342, objekt.Min,
                    "Get oder Set von Min fehlerhaft");
            }

            [NUnit.Framework.Test()]
            public void Test_Max()
            {
                DataItemElementVerificationValue dataItemElement = new DataItemElementVerificationValue("test", 0);
                TwoWayBindingMinMaxItem objekt = new TwoWayBindingMinMaxItem(dataItemElement);
                objekt.Max = 13;
                NUnit.Framework.Assert.AreEqual(13, objekt.Max,
                    "Get oder Set von Max fehlerhaft");
                objekt.Max = 2348;
                NUnit.Framework.Assert.AreEqual(2348, objekt.Max,
                    "Get oder Set von Max fehlerhaft");
            }

            [NUnit.Framework.Test()]
            public void Test_TextValue()
            {
                DataItemElementVerificationValue dataItemElement = new DataItemElementVerificationValue("test", 0);
                TwoWayBindingMinMaxItem objekt = new TwoWayBindingMinMaxItem(dataItemElement);
                NUnit.Framework.Assert.AreEqual("0", objekt.TextValue,
                    "Bei Instanzierung mit value = 0 ist TextValue != (string)0");
                objekt.TextValue = "245";
                NUnit.Framework.Assert.AreEqual("245", objekt.TextValue,
                    "Bei Änderung von Value auf 245 ist TextValue != (string)245");
                NUnit.Framework.Assert.AreEqual(dataItemElement.Value, dataItemElement.VerificationValue,
                    "Verification nicht gleich Data");

                objekt.TextValue = "1234";
                NUnit.Framework.Assert.AreEqual(dataItemElement.Value, Int32.Parse(objekt.TextValue),
                    "Bei Änderung von TextValue auf (string)1234 ist Value != 1234");
                NUnit.Framework.Assert.AreEqual(dataItemElement.Value, objekt.Value,
                    "Bei Änderung von TextValue auf (string)1234 ist Value != 1234");

                // Each of these strings fails int parsing, so each assignment must throw
                // FE_ErrorException; reaching Assert.Fail means a value was accepted.
                var ungültigeWertliste = new System.Collections.Generic.List<string>()
                {"a", "A", "z", "Z", ",", "."};
                foreach (var ungültigerWert in ungültigeWertliste)
                {
                    try
                    {
                        objekt.TextValue = ungültigerWert;
                        NUnit.Framework.Assert.Fail("Exception erwartet, da TextValue mit ungültigen Werten beschrieben wurde");
                    }
                    catch (FE_ErrorException e)
                    {
                        NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    }
                }
            }

            [NUnit.Framework.Test()]
            public void Test_IsValueValid()
            {
                // The start value 10 lies inside 9..40; the following sets test just above and
                // below each bound to show that both ends are inclusive.
                DataItemElementVerificationValue dataItemElement = new DataItemElementVerificationValue("test", 10);
                TwoWayBindingMinMaxItem objekt = new TwoWayBindingMinMaxItem(dataItemElement);
                objekt.Min = 9;
                objekt.Max = 40;
                NUnit.Framework.Assert.IsTrue(objekt.IsValueValid, "Fehler bei min max Auswertung");
                objekt.TextValue = "41";
                NUnit.Framework.Assert.IsFalse(objekt.IsValueValid, "Fehler bei min max Auswertung");
                objekt.TextValue = "40";
                NUnit.Framework.Assert.IsTrue(objekt.IsValueValid, "Fehler bei min max Auswertung");
                objekt.TextValue = "8";
                NUnit.Framework.Assert.IsFalse(objekt.IsValueValid, "Fehler bei min max Auswertung");
                objekt.TextValue = "9";
                NUnit.Framework.Assert.IsTrue(objekt.IsValueValid, "Fehler bei min max Auswertung");
            }
        }

        #endregion
    }
}
