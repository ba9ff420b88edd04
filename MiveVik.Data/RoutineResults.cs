using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace MiveVik.Data
{
	/// <summary>
	/// A row of [System].GenerateRandomCharacterNames: a first and a last name from the name bank.
	/// </summary>
	[DataContract]
	public class GenerateRandomCharacterNamesResult
	{
		private string _Name;
		public GenerateRandomCharacterNamesResult()
		{
		}
		[DataMember(Order=1)]
		[Column(Storage="_Name", DbType="nvarchar(101)")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if((this._Name != value))
				{
					this._Name = value;
				}
			}
		}
	}

	/// <summary>
	/// A row of Avatar.ListAvatarAttributes: one attribute of the avatar and its value.
	/// </summary>
	[DataContract]
	public class ListAvatarAttributesResult
	{
		private int _AttributeID;
		private string _Name;
		private int _Value;
		public ListAvatarAttributesResult()
		{
		}
		[DataMember(Order=1)]
		[Column(Storage="_AttributeID", DbType="int NOT NULL")]
		public int AttributeID
		{
			get
			{
				return this._AttributeID;
			}
			set
			{
				if((this._AttributeID != value))
				{
					this._AttributeID = value;
				}
			}
		}
		[DataMember(Order=2)]
		[Column(Storage="_Name", DbType="nvarchar(50) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if((this._Name != value))
				{
					this._Name = value;
				}
			}
		}
		[DataMember(Order=3)]
		[Column(Storage="_Value", DbType="int NOT NULL")]
		public int Value
		{
			get
			{
				return this._Value;
			}
			set
			{
				if((this._Value != value))
				{
					this._Value = value;
				}
			}
		}
	}
}
