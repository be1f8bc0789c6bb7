/*
 * Holds a dependency check over a base layout and a base object provider, plus a nested NUnit
 * fixture with stubs of a layout, an object provider and a base object. The layout stub answers
 * color, ratio and style lookups from static tables in the fixture. It accepts only the three IDs
 * in layoutIds, and every accepted layout yields the same values. The provider stub and the object
 * stub only hold an object array and an ID that a test assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.BaseObjects;
using System.Windows.Media;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Modules;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio
{
    public class BaseXmlChecker
    {
        public BaseXmlChecker()
        {
        }

        public bool ValidateDependences(iBaseLayout baseLayout, iBaseObjectProvider baseObjectProvider)
        {
            return false;
        }



        /// <summary>
        /// The static lists below are shared by every stub instance, so a test that changes one
        /// list changes what all BaseLayoutStub lookups return.
        /// </summary>
        [TestFixture]
        private class BaseXmlCheckerTest
        {
            public BaseXmlCheckerTest()
            {
            }



            /// <summary>
            /// The three Get methods check layoutId against this list before searching their table,
            /// so any other layout ID throws even when the looked-up key exists.
            /// </summary>
            public static List<string> layoutIds = new List<string> { 
                "Cyvofen_Id_Layout_Text_Standard", 
                "Cyvofen_Id_Layout_Background_Standard", 
                "Cyvofen_Id_Layout_Foreground_Standard" 
            };

            /// <summary>
            /// Values are #RRGGBB strings that GetColor passes to ColorConverter, so an unparsable
            /// value would fail only when its key is requested.
            /// </summary>
            public static List<KeyValuePair<string, string>> colorIds = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("TestColorId1", "#000000"),
                new KeyValuePair<string, string>("TestColorId2", "#F05A22"),
                new KeyValuePair<string, string>("TestColorId3", "#B31804"),
            };
            public static List<KeyValuePair<string, double>> ratioIds = new List<KeyValuePair<string, double>>
            {
                new KeyValuePair<string, double>("TestRatioId1", 0.25),
                new KeyValuePair<string, double>("TestRatioId2", 0.43),
                new KeyValuePair<string, double>("TestRatioId3", 1.68)
            };
            /// <summary>
            /// GetStyle returns these strings unchanged, with no conversion.
            /// </summary>
            public static List<KeyValuePair<string, string>> styleIds = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("TestStyleId1", "Normal"),
                new KeyValuePair<string, string>("TestStyleId2", "Bold"),
                new KeyValuePair<string, string>("TestStyleId3", "Italic")
            };

            private class BaseLayoutStub : BaseLayoutStubTemplate
            {
                public BaseLayoutStub() { }

                /// <summary>
                /// Scans colorIds in order and returns the first matching key, so a duplicated key
                /// always yields its earlier value. Example: Cyvofen_Id_Layout_Text_Standard with
                /// TestColorId2 parses #F05A22 into an opaque color with R 240, G 90, B 34.
                /// </summary>
                public override Color GetColor(string layoutId, string colorId)
                {
                    Color returnValue;
                    if (layoutIds.Contains(layoutId))
                    {
                        foreach (KeyValuePair<string, string> xx in colorIds)
                        {
                            if (xx.Key == colorId)
                            {
                                returnValue = (Color)ColorConverter.ConvertFromString(xx.Value);
                                return returnValue;
                            }
                        }
                    }
                    // Reached for an unknown layout ID and for an unknown color ID alike, and the
                    // plain Exception carries no message, so a caller cannot tell the two cases
                    // apart.
                    throw new Exception();
                }

                /// <summary>
                /// Same lookup as GetColor, but returns the stored double as is. Example: any of
                /// the three layouts with TestRatioId3 gives 1.68.
                /// </summary>
                public override double GetRatio(string layoutId, string ratioId)
                {
                    double returnValue;
                    if (layoutIds.Contains(layoutId))
                    {
                        foreach (KeyValuePair<string, double> xx in ratioIds)
                        {
                            if (xx.Key == ratioId)
                            {
                                returnValue = xx.Value;
                                return returnValue;
                            }
                        }
                    }
                    throw new Exception();
                }

                /// <summary>
                /// Key comparison uses string ==, which is ordinal and case-sensitive. TestStyleId2
                /// gives "Bold", but testStyleId2 reaches the throw.
                /// </summary>
                public override string GetStyle(string layoutId, string styleId)
                {
                    string returnValue;
                    if (layoutIds.Contains(layoutId))
                    {
                        foreach (KeyValuePair<string, string> xx in styleIds)
                        {
                            if (xx.Key == styleId)
                            {
                                returnValue = xx.Value;
                                return returnValue;
                            }
                        }
                    }
                    throw new Exception();
                }
            }

            private class BaseObjectProviderStub : BaseObjectProviderStubTemplate
            {
                /// <summary>
                /// Stays null until a test assigns AllBaseObjects, and the getter hands out that
                /// same array reference.
                /// </summary>
                private iBaseObject[] _BaseObjects;
                public override iBaseObject[] AllBaseObjects
                {
                    get
                    {
                        return _BaseObjects;
                    }
                    set
                    {
                        _BaseObjects = value;
                    }
                }
            }
            private class BaseObjectStub : BaseObjectStubTemplate
            {
                /// <summary>
                /// Null until a test sets Id.
                /// </summary>
                private string _Id;
                public override string Id
                {
                    get
                    {
                        return _Id;
                    }
                    set
                    {
                        _Id = value;
                    }
                }
            }
        }
    }
}
