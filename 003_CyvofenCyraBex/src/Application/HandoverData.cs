/*
 * Describes one value handed over at a numbered address in a given direction. Under DataContract,
 * only members marked DataMember are serialized, so Time is left out.
 */
using System;
using System.Runtime.Serialization;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Application
{
	[DataContract(Namespace="http://Cyvofen.CyraBex/Port")]
	public class HandoverData : IHandoverData
	{
		public DateTime Time { get; set; }

		[DataMember]
		public int Address { get; set; }

		[DataMember]
		public DataDirection Direction { get; set; }

		

		[DataMember]
		public VarValueBase Variable { get; set; }

		[DataMember]
		public object DatenValue
		{
			get
			{
				// Reads through Variable, so a null Variable throws NullReferenceException.
				return Variable.ReturnObject();
			}
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
			set
			{
				throw new NotSupportedException("DatenValue kann nicht per set gesetzt werden!");
			}
		}
	}
}
