using System.Runtime.Serialization;
using MiveVik.Data.Entities.Output.Utility;

namespace MiveVik.Data.Entities.Output.Account
{
	/// <summary>
	/// The avatar as the backend hands it to the game.
	/// </summary>
	[DataContract]
	public class Avatar
	{
		[DataMember(Order=1)]
		public long ID { get; set; }
		[DataMember(Order=2)]
		public int Experience { get; set; }
		[DataMember(Order=3)]
		public int RankID { get; set; }
		[DataMember(Order=4)]
		public AttributeMatrix AttributeMatrix { get; set; }
	}
}
