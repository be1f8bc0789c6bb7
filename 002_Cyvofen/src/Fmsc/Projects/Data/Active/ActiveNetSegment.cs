/*
 * Represents one straight piece of a net on a grid as a data row: a start point, a width and
 * height extent, a net number and three flags. All of these are kept as named elements in the
 * row's Items list, so they can be loaded from and written to the ActiveNetSegment table.
 * SplitSegment cuts a segment in two at a point, and MergeSegment joins two touching segments that
 * run along the same axis; both push the changed rows through the bound project's Update and
 * adjust its CrossingPoints. When a segment is deleted, UpdateHelperPre_This first detaches the
 * connector touching a fixed segment's end. UpdateHelperPost_This then re-merges segments left
 * meeting in pairs and returns the net number once nothing uses it. The nested NUnit fixture
 * checks construction, loading and each column property.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Active
{
    public class ActiveNetSegment :
        StatusItem,
        IActiveNetSegment
    {
        /// <summary>
        /// Builds a segment that has no stored row yet: net -1 and all three flags false. The
        /// column elements go into Items before the size and position helpers are created in
        /// NewItem mode over the same list, so every value of the row sits in one element
        /// collection.
        /// </summary>
        public ActiveNetSegment() : base()
        {
            _DataItemElementNet = new DataItemElement(ColumnNameNet, -1);
            this.Items.Add(_DataItemElementNet);
            _DataItemElementFix = new DataItemElement(ColumnNameFix, false);
            this.Items.Add(_DataItemElementFix);
            _DataItemElementHasSource = new DataItemElement(ColumnNameHasSource, false);
            this.Items.Add(_DataItemElementHasSource);
            _DataItemElementNeedRoute = new DataItemElement(ColumnNameNeedRoute, false);
            this.Items.Add(_DataItemElementNeedRoute);

            _SizeItem = new SizeItemStd(this.Items, SizeItemStd.EConstructorMode.NewItem);

            _PositionItem = new PositionItemStd(this.Items, PositionItemStd.EConstructorMode.NewItem);

            TableName = DataTableName;
        }
        /// <summary>
        /// Rebuilds a segment from stored row elements. Each of the four column elements is picked
        /// out by name and kept by reference, so the properties read and write the same objects the
        /// base class holds. initElements must contain all four columns, because a name that is not
        /// found leaves its field null.
        /// </summary>
        public ActiveNetSegment(IDataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject)
        {
            foreach (IDataItemElement e in initElements)
            {
                if (e.Name == ColumnNameNet)
                {
                    _DataItemElementNet = e;
                }
                else if (e.Name == ColumnNameFix)
                {
                    _DataItemElementFix = e;
                }
                else if (e.Name == ColumnNameHasSource)
                {
                    _DataItemElementHasSource = e;
                }
                else if (e.Name == ColumnNameNeedRoute)
                {
                    _DataItemElementNeedRoute = e;
                }
            }

            // A failure while loading width and height is rethrown as an FE_ErrorException with
            // codes 2 and 2, carrying the inner error when that was an FE_ErrorException; the size
            // test expects exactly Error(2, 2, 147).
            try
            {
                _SizeItem = new SizeItemStd(this.Items, SizeItemStd.EConstructorMode.LoadItem);
            }
            catch (Exception e)
            {
                FE_ErrorException fe = e as FE_ErrorException;
                throw new FE_ErrorException(new Error(_Ec, 2, 2, fe));
            }

            // The same wrapping for the position columns, with codes 3 and 2, which the position
            // test expects as Error(3, 2, 147).
            try
            {
                _PositionItem = new PositionItemStd(this.Items, PositionItemStd.EConstructorMode.LoadItem);
            }
            catch (Exception e)
            {
                FE_ErrorException fe = e as FE_ErrorException;
                throw new FE_ErrorException(new Error(_Ec, 3, 2, fe));
            }


            TableName = DataTableName;
        }


        /// <summary>
        /// Cuts this segment at splitPosition into this (start to split) and a new segment (split
        /// to the old end), sends both to the bound project's Update and returns them in that
        /// order. It returns null and changes nothing when the segment is Fix or when the split
        /// lies on either end point.
        /// </summary>
        public List<IActiveNetSegment> SplitSegment(GridPoint splitPosition, bool addSplitPoint)
        {
            List<IActiveNetSegment> _splittedSegment = null;
            if (!Fix &&
                this.Position != splitPosition &&
                new GridPoint(this.X + this.Width, this.Y + this.Height) != splitPosition)
            {
                // w1 and h1 are the extent of the first piece. Example: a segment at (2,3) with
                // width 4 and height 0 split at (4,3) gives w1 = 2 and h1 = 0, so this keeps (2,3)
                // with width 2, and segment2 starts at (4,3) with width 4 - 2 = 2, still ending at
                // (6,3).
                int w1 = splitPosition.X - this.X, h1 = splitPosition.Y - this.Y;
                // segment2 takes Net and HasSource from this, but its Fix and NeedRoute keep the
                // new-segment default false.
                ActiveNetSegment segment2 = new ActiveNetSegment();
                segment2.Position = splitPosition;
                segment2.Width = this.Width - w1;
                segment2.Height = this.Height - h1;
                segment2.Net = this.Net;
                segment2.HasSource = this.HasSource;
                this.Width = w1;
                this.Height = h1;

                // Copying select and highlight state keeps both halves marked the way the whole
                // segment was.
                segment2.Status.Status_Select = this.Status.Status_Select;
                segment2.Status.Status_Highlight = this.Status.Status_Highlight;

                _splittedSegment = new List<IActiveNetSegment>();
                _splittedSegment.Add(this);
                _splittedSegment.Add(segment2);
                // With addSplitPoint the split point is recorded as a crossing point, the same
                // list MergeSegment removes the shared point from when two pieces are joined.
                if (addSplitPoint)
                {
                    _GebundenesProject.CrossingPoints.Add(splitPosition);
                }

                // Both pieces go to Update in one call; segment2 is still a new row made by the
                // parameterless constructor.
                _GebundenesProject.Update(_splittedSegment.ToArray(), false);
            }

            return _splittedSegment;
        }

        /// <summary>
        /// Joins toMerge into this when they share an end point, neither is Fix, and both lie along
        /// the same axis. On success toMerge is flagged ToDelete, both go to Update and this is
        /// returned. Otherwise null is returned and neither segment's geometry changes, though the
        /// shared point may already have been removed from CrossingPoints.
        /// </summary>
        public IActiveNetSegment MergeSegment(IActiveNetSegment toMerge)
        {
            GridPoint startPoint = this.Position;
            GridPoint endPoint = new GridPoint(this.X + this.Width, this.Y + this.Height);

            GridPoint startPoint2 = toMerge.Position;
            GridPoint endPoint2 = new GridPoint((toMerge as IPositionItem).X
                                                + (toMerge as ISizeItem).Width,
                                                (toMerge as IPositionItem).Y
                                                + (toMerge as ISizeItem).Height);
            GridPoint connectionPoint;

            // The shared point is looked for in a fixed order: this start on the other's end, this
            // end on the other's start, both starts, both ends. The first match wins, which only
            // matters for zero-length segments whose start and end coincide.
            if (startPoint == endPoint2)
            {
                connectionPoint = startPoint;
            }
            else if (endPoint == startPoint2)
            {
                connectionPoint = endPoint;
            }
            else if (startPoint == startPoint2)
            {
                connectionPoint = startPoint;
            }
            else if (endPoint == endPoint2)
            {
                connectionPoint = endPoint;
            }
            else
            {
                return null;
            }

            // Removal happens before the Fix and axis checks, so the point is gone even when one
            // of those checks then makes the method return null.
            _GebundenesProject.CrossingPoints.Remove(connectionPoint);

            if (Fix == false && toMerge.Fix == false)
            {
                // Both heights 0 means both run horizontally, and both widths 0 means both run
                // vertically; a segment with zero width and height passes either test.
                if ((Height == 0 && (toMerge as ISizeItem).Height == 0) || (Width == 0 && (toMerge as ISizeItem).Width == 0))
                {
                    // Example: this at (4,3) with width 2, and toMerge at (2,3) with width 2
                    // ending at (4,3). This moves to (2,3) and its width becomes 4, covering (2,3)
                    // to (6,3).
                    if (startPoint == endPoint2)
                    {
                        this.Position =
                            new GridPoint(
                                startPoint2.X,
                                startPoint2.Y);
                        this.Height += (toMerge as ISizeItem).Height;
                        this.Width += (toMerge as ISizeItem).Width;
                    }
                    else if (endPoint == startPoint2)
                    {
                        // This end meets the other's start, so the start stays and the other's
                        // extent is added, reaching the other's far end.
                        this.Height += (toMerge as ISizeItem).Height;
                        this.Width += (toMerge as ISizeItem).Width;
                    }
                    else if (startPoint == startPoint2)
                    {
                        // Both pieces start at the shared point and point away from it, so this
                        // moves to the other's far end and subtracts its extent. Example: this at
                        // (4,3) with width 2, and toMerge at (4,3) with width -2 ending at (2,3).
                        // This moves to (2,3) with width 2 - (-2) = 4, still ending at (6,3).
                        this.Position =
                            new GridPoint(endPoint2.X,
                                          endPoint2.Y);
                        this.Height -= (toMerge as ISizeItem).Height;
                        this.Width -= (toMerge as ISizeItem).Width;
                    }
                    else if (endPoint == endPoint2)
                    {
                        // Both pieces end at the shared point, so the start stays and the other's
                        // extent is subtracted. Example: this at (2,3) with width 4, and toMerge
                        // at (8,3) with width -2 ending at (6,3). The width becomes 4 - (-2) = 6,
                        // ending at (8,3).
                        this.Height -= (toMerge as ISizeItem).Height;
                        this.Width -= (toMerge as ISizeItem).Width;
                    }
                    else
                    {
                        // These branches repeat the four matches tested above on unchanged
                        // positions, so this one is taken only if none of them holds, which the
                        // earlier check has already excluded.
                        return null;
                    }
                    // toMerge is only flagged here; removing it is left to the project's Update,
                    // which receives both rows.
                    toMerge.ToDelete = true;
                    _GebundenesProject.Update(new iDataItem[] { this, toMerge }, false);

                    return this;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Runs before this segment's row is processed and acts only for a segment being deleted
        /// that is Fix and not NeedRoute. It frees the connector at the segment's start point, or
        /// at its end point if the start has none, resetting Connected and setting Net to -1. It
        /// also records in NetsToValidate which net needs checking; in every other case an empty
        /// result is returned.
        /// </summary>
        public override IUpdateResult UpdateHelperPre_This()
        {
            //ActiveNetSegment before deleting (from user/system):
            //FIX must be true and NeedRoute must be false -> the contacting connector gets connected=false and net=-1

            UpdateResult result = new UpdateResult();

            //fulfils the pre-conditions?
            if (this.ToDelete)
            {
                var NetZeroPoint = this.Position;
                var NetLastPoint = new GridPoint(this.X + this.Width, this.Y + this.Height);

                //only save net segments are changeable
                if (this.Fix && !this.NeedRoute)
                {
                    //search for activeConnector, which contact with this
                    iActiveConnector ConntactingConnector = this.Project.GetCore.ActiveConnector.AtGridPoint(NetZeroPoint);
                    // The start point is tried first, and the end is searched only when the start
                    // has no connector, so at most one connector is freed.
                    if (ConntactingConnector == null)
                    {
                        ConntactingConnector = this.Project.GetCore.ActiveConnector.AtGridPoint(NetLastPoint);
                    }

                    if (ConntactingConnector != null)
                    {
                        //set connected property FALSE
                        ConntactingConnector.Connected = false;
                        //set Net Property to initial value (-1)
                        ConntactingConnector.Net = -1;

                        // A non-source connector that was fed by a source loses Has_Source, and
                        // the net is queued with true only if the connector is a combination
                        // connector. A source connector, or one without a source, queues the net
                        // with false. A non-combination connector in the first branch queues
                        // nothing.
                        if (ConntactingConnector.Is_Source == false && ConntactingConnector.Has_Source == true)
                        {
                            //set connector.Has_Source to FALSE
                            ConntactingConnector.Has_Source = false;

                            //deactivate all components behind
                            if (ConntactingConnector.IsCombinationConnector)
                            {
                                // NetsToValidate is created on first use, and the ContainsKey
                                // check keeps a second entry for the same net from making Add
                                // throw.
                                if (result.NetsToValidate == null)
                                {
                                    result.NetsToValidate = new Dictionary<int, bool>();
                                }
                                if (!result.NetsToValidate.ContainsKey(this.Net))
                                {
                                    result.NetsToValidate.Add(this.Net, true);
                                }
                            }
                        }
                        else
                        {
                            if (result.NetsToValidate == null)
                            {
                                result.NetsToValidate = new Dictionary<int, bool>();
                            }
                            if (!result.NetsToValidate.ContainsKey(this.Net))
                            {
                                result.NetsToValidate.Add(this.Net, false);
                            }
                        }
                        // The connector's own update result is merged into this one, so the caller
                        // sees both.
                        result.Merge(this._GebundenesProject.Update(ConntactingConnector, false));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs after this segment's row has been processed, acts only when the row was deleted,
        /// and returns myResult unchanged while ignoring mergedResult. It re-merges neighbours at
        /// both old end points, then hands the net number back to the project's Resources when no
        /// segment and no connector use it any more.
        /// </summary>
        public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            if (myResult.RowDeleted) // this.ToDeleted
            {
                // look if this segment was the only segment which is conencted to crossing points
                List<IActiveNetSegment> netSegList = this._GebundenesProject.Get.ActiveNetSegment.AtGridPoint(this.Position);
                // Exactly two segments left at the old start point means the point now only joins
                // two pieces, so they are merged back into one; with three or more it stays a
                // crossing. MergeSegment merges nothing if either piece is Fix or they lie on
                // different axes.
                if (netSegList.Count == 2)
                {
                    // there existed only two segments connected to the crossing point
                    netSegList[0].MergeSegment(netSegList[1]);
                }

                // The same check at the old end point, computed from this segment's position and
                // extent.
                netSegList = this._GebundenesProject.Get.ActiveNetSegment.AtGridPoint(new GridPoint(this.X + this.Width, this.Y + this.Height));
                if (netSegList.Count == 2)
                {
                    // there existed only two segments connected to the crossing point
                    netSegList[0].MergeSegment(netSegList[1]);
                }

                // look if there exists more segments with this net so that this net remains in use
                if ((this._GebundenesProject.Get.ActiveNetSegment.CountOfNet(this.Net) == 0) &&
                    (this.Project.GetCore.ActiveConnector.CountWithNet(this.Net) == 0))
                {
                    //önly segments and connectors has this net ar possible, so this net is deactivate after deleting all segments and connectors
                    this._GebundenesProject.Resources.Return(this.Net);
                }
            }

            return myResult;
        }


        /// <summary>
        /// Net is stored boxed in its element, and the cast needs that value to be an int; -1 marks
        /// a segment with no net yet.
        /// </summary>
        public int Net
        {
            get
            {
                return (int)_DataItemElementNet.Value;
            }
            set
            {
                _DataItemElementNet.Value = value;
            }
        }
        /// <summary>
        /// Height and Width are the extent along Y and X, held by the size helper built over the
        /// row's Items; the end point used throughout is (X + Width, Y + Height).
        /// </summary>
        public int Height
        {
            get
            {
                return _SizeItem.Height;
            }
            set
            {
                _SizeItem.Height = value;
            }
        }
        public int Width
        {
            get
            {
                return _SizeItem.Width;
            }
            set
            {
                _SizeItem.Width = value;
            }
        }
        /// <summary>
        /// X, Y and Position are held by the position helper built over the same Items list and
        /// describe the segment's start point.
        /// </summary>
        public int X
        {
            get
            {
                return _PositionItem.X;
            }
            set
            {
                _PositionItem.X = value;
            }
        }
        public int Y
        {
            get
            {
                return _PositionItem.Y;
            }
            set
            {
                _PositionItem.Y = value;
            }
        }
        public GridPoint Position
        {
            get
            {
                return _PositionItem.Position;
            }
            set
            {
                _PositionItem.Position = value;
            }
        }
        /// <summary>
        /// A Fix segment cannot be split or merged, and only a Fix segment that is not NeedRoute
        /// frees its connector when deleted.
        /// </summary>
        public bool Fix
        {
            get
            {
                return (bool)_DataItemElementFix.Value;
            }
            set
            {
                _DataItemElementFix.Value = value;
            }
        }
        /// <summary>
        /// SplitSegment copies HasSource to the second piece.
        /// </summary>
        public bool HasSource
        {
            get
            {
                return (bool)_DataItemElementHasSource.Value;
            }
            set
            {
                _DataItemElementHasSource.Value = value;
            }
        }
        /// <summary>
        /// In this class NeedRoute is read only by UpdateHelperPre_This, where true stops the
        /// connector from being freed on delete.
        /// </summary>
        public bool NeedRoute
        {
            get
            {
                return (bool)_DataItemElementNeedRoute.Value;
            }
            set
            {
                _DataItemElementNeedRoute.Value = value;
            }
        }

        /// <summary>
        /// References to elements inside Items, so property writes change the row's own column
        /// values.
        /// </summary>
        IDataItemElement _DataItemElementNet;
        IDataItemElement _DataItemElementFix;
        IDataItemElement _DataItemElementHasSource;
        IDataItemElement _DataItemElementNeedRoute;

        IPositionItem _PositionItem;
        ISizeItem _SizeItem;

        /// <summary>
        /// Error configuration used when load failures are rewrapped. It reads the static
        /// errStream, which is initialised before any instance field initializer runs.
        /// </summary>
        ErrorConfig _Ec = new ErrorConfig(errStream, "CallaTia", 147);
        /// <summary>
        /// One manifest resource stream for all instances, opened when the class is first used.
        /// </summary>
        static Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");


        #region Table columns names
        /// <summary>
        /// The table name to which this data item acts upon
        /// </summary>
        public readonly static string DataTableName = "ActiveNetSegment";

        /// <summary>
        /// The name of the column NET
        /// </summary>
        public readonly static string ColumnNameNet = "NET";

        /// <summary>
        /// The name of the column FIX
        /// </summary>
        public readonly static string ColumnNameFix = "FIX";

        /// <summary>
        /// The name of the column HAS_SOURCE
        /// </summary>
        public readonly static string ColumnNameHasSource = "HAS_SOURCE";

        /// <summary>
        /// The name of the column NEED_ROUTE
        /// </summary>
        public readonly static string ColumnNameNeedRoute = "NEED_ROUTE";
        #endregion Table columns names


        #region UnitTests
        #region UnitTests_variousClassestogether
        /// <summary>
        /// Tests built on shared helpers for the data-item, size and position contracts; the German
        /// strings are the assertion messages shown on failure.
        /// </summary>
        [TestFixture]
        class TestActiveNetSegment
        {
            /// <summary>
            /// Two complete rows whose values all differ from each other and from the defaults, so
            /// each test can tell whether loading took its values from initElements.
            /// </summary>
            IDataItemElement[] generateDataItemElements(bool alternative)
            {
                if (!alternative)
                {
                    return new IDataItemElement[]
                    {
                        new DataItemElement(iDataItem_statics.ColumnName_Index, 1),
                        new DataItemElement(StatusItem.ColumnName_Status, "S"),
                        new DataItemElement(PositionItemStd.ColumnNameX, 2),
                        new DataItemElement(PositionItemStd.ColumnNameY, 3),
                        new DataItemElement(SizeItemStd.ColumnNameWidth, 4),
                        new DataItemElement(SizeItemStd.ColumnNameHeight, 5),
                        new DataItemElement(ColumnNameNet, 6),
                        new DataItemElement(ColumnNameFix, false),
                        new DataItemElement(ColumnNameHasSource, false),
                        new DataItemElement(ColumnNameNeedRoute, false)
                    };
                }
                else
                {
                    return new IDataItemElement[]
                    {
                        new DataItemElement(iDataItem_statics.ColumnName_Index, 10),
                        new DataItemElement(StatusItem.ColumnName_Status, "H"),
                        new DataItemElement(PositionItemStd.ColumnNameX, 11),
                        new DataItemElement(PositionItemStd.ColumnNameY, 12),
                        new DataItemElement(SizeItemStd.ColumnNameWidth, 13),
                        new DataItemElement(SizeItemStd.ColumnNameHeight, 14),
                        new DataItemElement(ColumnNameNet, 15),
                        new DataItemElement(ColumnNameFix, true),
                        new DataItemElement(ColumnNameHasSource, true),
                        new DataItemElement(ColumnNameNeedRoute, true)
                    };
                }
            }


            /// <summary>
            /// A new segment has index 0, while loaded rows take index 1 or 10 from their elements.
            /// </summary>
            [Test]
            public void Test_iDataItemImplementation()
            {
                // Test Constructor
                IActiveNetSegment _Item = new ActiveNetSegment();
                Assert.AreEqual(0, _Item.Index, "Neues ActiveNetSegment soll Index 0 haben");
                Assert.AreEqual(DataTableName, _Item.TableName, "Tabellenname falsch");
                iDataItem_Tests.Test_iDataItem(_Item, null);

                // Test Constructor with IDataItemElement[] Array
                iDataItem_Tests.Project_iDataItem_Stub _project = new iDataItem_Tests.Project_iDataItem_Stub();
                _Item = new ActiveNetSegment(generateDataItemElements(false), _project);
                Assert.AreEqual(1, _Item.Index, "Geladenes ActiveNetSegment hat nicht den Index aus generateDataItemElements übernommen");
                Assert.AreEqual(DataTableName, _Item.TableName, "Tabellenname falsch");
                _Item = new ActiveNetSegment(generateDataItemElements(true), _project);
                Assert.AreEqual(10, _Item.Index, "Geladenes ActiveNetSegment hat nicht den Index aus generateDataItemElements übernommen");
                iDataItem_Tests.Test_iDataItem(_Item, _project);
            }

            /// <summary>
            /// Loading must rethrow a size failure as Error(2, 2, 147), matching the wrapping in
            /// the loading constructor.
            /// </summary>
            [Test]
            public void Test_ISizeItemImplementation()
            {
                // Test Constructor to create a new ISizeItem
                ISizeItem_Tests.SharedTestNewSizeItem(typeof(ActiveNetSegment), null);

                // Test Constructor to load an existing ISizeItem from IDataItemElement array
                object[] _params = new object[] { generateDataItemElements(false), new ProjectStubTemplate() };
                ISizeItem_Tests.SharedTestLoadSizeItem(typeof(ActiveNetSegment), _params, new Error(2, 2, 147));
                // no new test for the second set of initial values, because it does not affect the width of the element
            }
            /// <summary>
            /// Loading must rethrow a position failure as Error(3, 2, 147).
            /// </summary>
            [Test]
            public void Test_IPositionItemImplementation()
            {
                // Test Constructor to create a new IPositionItem
                IPositionItem_Tests.SharedTestNewPositionItem(typeof(ActiveNetSegment), null);

                // Test Constructor to load an existing IPositionItem from IDataItemElement array
                object[] _params = new object[] { generateDataItemElements(false), new ProjectStubTemplate() };
                IPositionItem_Tests.SharedTestLoadPositionItem(typeof(ActiveNetSegment), _params, new Error(3, 2, 147));
                // no new test for the second set of initial values, because it does not affect the position of the element
            }

            #region NetItemTests
            /// <summary>
            /// Unittests for the Net property.
            /// </summary>
            [Test]
            public void TestNet()
            {
                // New segments start at net -1; TestDataItemElement then exercises the Net column
                // with three further values.
                ActiveNetSegment _Item = new ActiveNetSegment();
                Assert.AreEqual(-1, _Item.Net, "Falscher Wert bei neu erstelltem ActiveNetSegment");
                iDataItem_Tests.TestDataItemElement(_Item, "Net", ColumnNameNet, 5, 1, 99);

                _Item = new ActiveNetSegment(generateDataItemElements(false), new ProjectStubTemplate());
                Assert.AreEqual(6, _Item.Net, "Wert aus generateDataItemElements nicht übernommen");

                _Item = new ActiveNetSegment(generateDataItemElements(true), new ProjectStubTemplate());
                Assert.AreEqual(15, _Item.Net, "Wert aus generateDataItemElements nicht übernommen");
                iDataItem_Tests.TestDataItemElement(_Item, "Net", ColumnNameNet, 21, 2, 8);
            }
            #endregion NetItemTests

            #region ValueIsFixTests
            /// <summary>
            /// Unittests for the Fix property.
            /// </summary>
            [Test]
            public void TestFix()
            {
                // New segments start with Fix false, and the two loaded rows must give false and
                // true.
                IActiveNetSegment _Item = new ActiveNetSegment();
                Assert.AreEqual(false, _Item.Fix, "Falscher Wert bei neu erstelltem ActiveNetSegment");
                iDataItem_Tests.TestDataItemElement(_Item, "Fix", ColumnNameFix, false, true, false);

                _Item = new ActiveNetSegment(generateDataItemElements(false), new ProjectStubTemplate());
                Assert.AreEqual(false, _Item.Fix, "Wert aus generateDataItemElements nicht übernommen");

                _Item = new ActiveNetSegment(generateDataItemElements(true), new ProjectStubTemplate());
                Assert.AreEqual(true, _Item.Fix, "Wert aus generateDataItemElements nicht übernommen");
                iDataItem_Tests.TestDataItemElement(_Item, "Fix", ColumnNameFix, false, true, false);
            }
            #endregion ValueIsFixTests

            #region ValueHasSourceTests
            /// <summary>
            /// Unittests for the HasSource property.
            /// </summary>
            [Test]
            public void TestHasSource()
            {
                // HasSource follows the same pattern: false when new, then false and true from the
                // two rows.
                IActiveNetSegment _Item = new ActiveNetSegment();
                Assert.AreEqual(false, _Item.HasSource, "Falscher Wert bei neu erstelltem ActiveNetSegment");
                iDataItem_Tests.TestDataItemElement(_Item, "HasSource", ColumnNameHasSource, false, true, false);

                _Item = new ActiveNetSegment(generateDataItemElements(false), new ProjectStubTemplate());
                Assert.AreEqual(false, _Item.HasSource, "Wert aus generateDataItemElements nicht übernommen");

                _Item = new ActiveNetSegment(generateDataItemElements(true), new ProjectStubTemplate());
                Assert.AreEqual(true, _Item.HasSource, "Wert aus generateDataItemElements nicht übernommen");
                iDataItem_Tests.TestDataItemElement(_Item, "HasSource", ColumnNameHasSource, false, true, false);
            }
            #endregion ValueHasSourceTests

            #region ValueNeedRouteTests
            /// <summary>
            /// Unittests for the NeedRoute property.
            /// </summary>
            [Test]
            public void TestNeedRoute()
            {
                // NeedRoute likewise starts false and must load false and true from the two rows.
                IActiveNetSegment _Item = new ActiveNetSegment();
                Assert.AreEqual(false, _Item.NeedRoute, "Falscher Wert bei neu erstelltem ActiveNetSegment");
                iDataItem_Tests.TestDataItemElement(_Item, "NeedRoute", ColumnNameNeedRoute, false, true, false);

                _Item = new ActiveNetSegment(generateDataItemElements(false), new ProjectStubTemplate());
                Assert.AreEqual(false, _Item.NeedRoute, "Wert aus generateDataItemElements nicht übernommen");

                _Item = new ActiveNetSegment(generateDataItemElements(true), new ProjectStubTemplate());
                Assert.AreEqual(true, _Item.NeedRoute, "Wert aus generateDataItemElements nicht übernommen");
                iDataItem_Tests.TestDataItemElement(_Item, "NeedRoute", ColumnNameNeedRoute, false, true, false);
            }
            #endregion ValueNeedRouteTests
        }
        #endregion
        #endregion UnitTests
    }
}
