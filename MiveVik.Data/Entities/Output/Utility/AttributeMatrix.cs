using System.Runtime.Serialization;

namespace MiveVik.Data.Entities.Output.Utility
{
	/// <summary>
	/// An avatar's attributes as the game reads them, each on a scale of 0 to 100.
	/// </summary>
	[DataContract]
	public class AttributeMatrix
	{
		[DataMember(Order=1)]
		public AttributeMatrixValue Power { get; set; }
		[DataMember(Order=2)]
		public AttributeMatrixValue Agility { get; set; }
		[DataMember(Order=3)]
		public AttributeMatrixValue Endurance { get; set; }
		[DataMember(Order=4)]
		public AttributeMatrixValue Speed { get; set; }
	}

	[DataContract]
	public class AttributeMatrixValue
	{
		[DataMember(Order=1)]
		public int Value { get; set; }
	}
}
