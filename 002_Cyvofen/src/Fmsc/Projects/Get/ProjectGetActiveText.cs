/*
 * Reads text items from the ActiveTexts table of a project data set and wraps each matching row as
 * an ActiveText bound to the project. The list and hit-test queries take the table lock through
 * ProjectGet.GetLock, scan the rows, turn each hit into an object by calling ByIndex with the
 * row's INDEX, and release the lock in a finally block even when an exception occurs. Hit-testing
 * turns a row's formatted text size into a count of grid cells using the project's field size.
 * ByIndex itself takes no lock.
 */
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Active;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows;
using System.Windows.Media;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Get
{
	public class ProjectGetActiveText : iProjectGetActiveText
	{
		private ProjectDataSet _ProjectDataSet;
		private Project _Project;

		public ProjectGetActiveText(ProjectDataSet projectDataSet, Project project)
		{
			_ProjectDataSet = projectDataSet;
            _Project = project;
		}

		/// <summary>
		/// Returns one item per table row, in row order, with every ByIndex call made while the
		/// lock is held.
		/// </summary>
		public List<iActiveText> All()
		{
			//Get LOCK
			ProjectGet.GetLock(_ProjectDataSet.ActiveTexts);

			List<iActiveText> result = new List<iActiveText>();
			try
			{
				for (int i = 0; i < _ProjectDataSet.ActiveTexts.Count; i++)
				{
					iActiveText activeText = this.ByIndex(_ProjectDataSet.ActiveTexts[i].INDEX);
					result.Add(activeText);
				}
			}
			finally
			{
				//ReleaseLock()
				ProjectGet.ReleaseLock(_ProjectDataSet.ActiveTexts);
			}
			return result;
		}

		/// <summary>
		/// Returns the first editable row whose text area covers the point, so row order decides
		/// which item wins when texts overlap.
		/// </summary>
		public iActiveText AtGridPoint(GridPoint gridPoint)
		{
			//Get LOCK
			ProjectGet.GetLock(_ProjectDataSet.ActiveTexts);

			try
			{
				foreach (ProjectDataSet.ActiveTextsRow row in _ProjectDataSet.ActiveTexts.Rows)
				{
					FormattedText formattedText = (FormattedText)row.FORMATTED_TEXT;
					// Dividing the text size by the field size gives its extent in grid cells.
					// Example: width 45 with a field width of 20 gives 2.25, which rounds to 2
					// cells; width 5 gives 0.25, which rounds to 0 and is raised by Math.Max to 1,
					// so every text covers at least one cell.
					Size boundsSize = new Size(formattedText.Width / _Project.FieldSize.Width, formattedText.Height / _Project.FieldSize.Height);
					GridPoint boundsGridPoints = new GridPoint(Math.Max(1, (int)Math.Round(boundsSize.Width)), Math.Max(1, (int)Math.Round(boundsSize.Height)));

					// Read-only rows are never hit, and alignments other than Left and Right (such
					// as Center) never match.
					if (row.READ_ONLY == false)
						if (formattedText.TextAlignment == TextAlignment.Left)
						{
							// For left-aligned text, row.X is the first covered column. Example:
							// X=3 and a width of 2 cells covers columns 3 and 4.
							if ((gridPoint.X >= row.X && gridPoint.X < row.X + boundsGridPoints.X) && (gridPoint.Y >= row.Y && gridPoint.Y < row.Y + boundsGridPoints.Y))
							{
								//Save result
		                        return ByIndex(row.INDEX);
							}
						}
						else if (formattedText.TextAlignment == TextAlignment.Right)
						{
							// For right-aligned text, row.X is the exclusive right edge. Example:
							// X=10 and a width of 2 cells covers columns 8 and 9.
							if ((gridPoint.X >= row.X - boundsGridPoints.X && gridPoint.X < row.X) && (gridPoint.Y < row.Y + boundsGridPoints.Y && gridPoint.Y >= row.Y))
							{
								//Save result
		                        return ByIndex(row.INDEX);
							}
						}
				}
				return null;
		    }
			finally
			{
				//ReleaseLock()
				ProjectGet.ReleaseLock(_ProjectDataSet.ActiveTexts);
			}
		}
        // Finds the text item for the user name, identified by its ID.
        public iActiveText UserNameAtGridPoint(GridPoint gridPoint)
        {
            //Get LOCK
            ProjectGet.GetLock(_ProjectDataSet.ActiveTexts);

            try
            {
                foreach (ProjectDataSet.ActiveTextsRow row in _ProjectDataSet.ActiveTexts.Rows)
                {
                    FormattedText formattedText = (FormattedText)row.FORMATTED_TEXT;
                    Size boundsSize = new Size(formattedText.Width / _Project.FieldSize.Width, formattedText.Height / _Project.FieldSize.Height);
                    GridPoint boundsGridPoints = new GridPoint(Math.Max(1, (int)Math.Round(boundsSize.Width)), Math.Max(1, (int)Math.Round(boundsSize.Height)));

                    // Unlike AtGridPoint, READ_ONLY is not checked here, and the ID test is a
                    // case-sensitive substring match.
                    if (row.ID.Contains("-UserName"))
                    {
                        if (formattedText.TextAlignment == TextAlignment.Left)
                        {
                            if ((gridPoint.X >= row.X && gridPoint.X < row.X + boundsGridPoints.X) && (gridPoint.Y >= row.Y && gridPoint.Y < row.Y + boundsGridPoints.Y))
                            {
                                //Save result
                                return ByIndex(row.INDEX);
                            }
                        }
                        else if (formattedText.TextAlignment == TextAlignment.Right)
                        {
                            if ((gridPoint.X >= row.X - boundsGridPoints.X && gridPoint.X < row.X) && (gridPoint.Y < row.Y + boundsGridPoints.Y && gridPoint.Y >= row.Y))
                            {
                                //Save result
                                return ByIndex(row.INDEX);
                            }
                        }
                    }
                }
                    
                return null;
            }
            finally
            {
                //ReleaseLock()
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveTexts);
            }
        }
        /// <summary>
        /// Both the table name and the index must match; returns an empty list when no row does.
        /// </summary>
        public List<iActiveText> ByBinding(string bindTableName, int bindIndex)
		{
			List<iActiveText> result = new List<iActiveText>();

			//Get LOCK
			ProjectGet.GetLock(_ProjectDataSet.ActiveTexts);

			try
			{
				var filteredActiveTexts = from activeText in _ProjectDataSet.ActiveTexts
										  where activeText.BIND_TABLE_NAME == bindTableName
										  where activeText.BIND_INDEX == bindIndex
										  select activeText;

				// The LINQ query runs lazily at this point, so the rows are read while the lock is
				// still held.
				foreach (ProjectDataSet.ActiveTextsRow filteredActiveText in filteredActiveTexts)
				{
					iActiveText activeText = this.ByIndex(filteredActiveText.INDEX);
					result.Add(activeText);
				}
			}
			finally
			{
				//ReleaseLock()
				ProjectGet.ReleaseLock(_ProjectDataSet.ActiveTexts);
			}
			return result;
		}

		/// <summary>
		/// Returns null when no element set is found for the index; otherwise it builds a new
		/// ActiveText each call, so callers never share one instance.
		/// </summary>
		public iActiveText ByIndex(int index)
		{
			iActiveText result = null;

			// Get DataRowBuffer
			Data.Items.DataItemElement[] dataItemElements = ProjectGet.GetDataItemElementsByTableAndIndex(_ProjectDataSet.ActiveTexts, Convert.ToInt32(index));
			if (dataItemElements != null)
			{
				// Instance new ActiveText
				result = new ActiveText(dataItemElements, _Project);
				((iDataItem)result).TableName = _ProjectDataSet.ActiveTexts.TableName;
				((iDataItem)result).Index = index;
			}

			return result;
		}

		public List<iActiveText> WithStatus(iStatus status)
		{
			// With onlyMoveable false, fixed-position texts are included too.
			return WithStatus(status, false);
		}

		public List<iActiveText> WithStatus(iStatus status, bool onlyMoveable)
		{
			List<iActiveText> result = new List<iActiveText>();

			//Get LOCK
			ProjectGet.GetLock(_ProjectDataSet.ActiveTexts);
			try
			{
				for (int i = 0; i < _ProjectDataSet.ActiveTexts.Count; i++)
				{
					// Rows with FIX_POSITION set are left out only when onlyMoveable is requested.
					bool skip = onlyMoveable && _ProjectDataSet.ActiveTexts[i].FIX_POSITION;
					if (!skip)
					{
						Status actualStatusToCheck = new Status(_ProjectDataSet.ActiveTexts.Rows[i]);
						if (actualStatusToCheck.Contains(status))
						{
							// The row's own INDEX is passed, which need not equal the loop
							// position i.
							result.Add(ByIndex(_ProjectDataSet.ActiveTexts[i].INDEX));
						}
					}
				}
			}
			finally
			{
				//ReleaseLock()
				ProjectGet.ReleaseLock(_ProjectDataSet.ActiveTexts);
			}
			return result;
		}
	}
}
