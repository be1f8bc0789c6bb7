/*
 * Treats two data items as equal when their table name and index both match, so hash-based
 * collections using this comparer keep one entry per pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
	internal class ProjektDataItemEqualityComparer : IEqualityComparer<DataItem>
	{
		public bool Equals(DataItem e1, DataItem e2)
		{
			if ((e1.TableName == e2.TableName) && (e1.Index == e2.Index))
			{
			    return true;
			}
			return false;
		}

		public int GetHashCode(DataItem item)
		{
			int HashCodeI = item.Index.GetHashCode();
			int HashCodeTN = item.TableName.GetHashCode();

			// The XOR keeps equal pairs on equal hashes; different pairs may still collide, and
			// Equals then tells them apart.
			int result = (HashCodeI ^ HashCodeTN);

			return result;
		}
	}
}
