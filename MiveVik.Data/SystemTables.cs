/*
 * Maps four [System] tables for LINQ to SQL and data-contract serialization: ranks with the
 * avatars and store items tied to each, roles with their account links, name types that hold only
 * an ID, and name bank rows that may point at a gender. Collection sides hold EntitySets whose
 * attach and detach callbacks set or clear the child's back reference; the name bank row holds an
 * EntityRef and keeps GenderID in step with it. Serialization hooks rebuild state on read and, in
 * the classes with collections, flag a write so unloaded sets are left out.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace MiveVik.Data
{
	[DataContract]
	[Table(Name="[System].Rank")]
	[Description("[System].Rank: Contains the ranks that are available to be achieved\r\nIndexes:\r\nPK_Rank (ID)")]
	public class SystemRank : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every PropertyChanging call on ranks; it carries no property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _ID;
		private EntitySet<AccountAvatar> _AccountAvatars;
		private EntitySet<StoreItem> _StoreItems;
		private bool serializing;
		public SystemRank()
		{
			this.Initialize();
		}
		[DataMember(Order=1)]
		[Description("[System].Rank.ID: Identifier\r\nPK_Rank (ID)")]
		[Column(Storage="_ID", DbType="int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				// Only a different ID raises events: PropertyChanging before the write,
				// PropertyChanged with "ID" after.
				if((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		[DataMember(Order=2, EmitDefaultValue=false)]
		[Association(Name="SystemRank_AccountAvatar", Storage="_AccountAvatars", ThisKey="ID", OtherKey="RankID")]
		public EntitySet<AccountAvatar> AccountAvatars
		{
			get
			{
				// During a write an unloaded AccountAvatars reads as null, so it is omitted rather
				// than loaded.
				if(this.serializing && !this._AccountAvatars.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._AccountAvatars;
			}
			set
			{
				this._AccountAvatars.Assign(value);
			}
		}
		/// <summary>
		/// Store items join a rank through their MinimumRankID column, not a column named RankID,
		/// unlike avatars above.
		/// </summary>
		[DataMember(Order=3, EmitDefaultValue=false)]
		[Association(Name="SystemRank_StoreItem", Storage="_StoreItems", ThisKey="ID", OtherKey="MinimumRankID")]
		public EntitySet<StoreItem> StoreItems
		{
			get
			{
				// Same serialization rule as AccountAvatars: an unloaded StoreItems reads as null
				// only while serializing.
				if(this.serializing && !this._StoreItems.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._StoreItems;
			}
			set
			{
				this._StoreItems.Assign(value);
			}
		}
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{
			if((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		private void attach_AccountAvatars(AccountAvatar entity)
		{
			this.SendPropertyChanging();
			// Adding an avatar to this rank's set points that avatar's SystemRank here; detach
			// below clears it.
			entity.SystemRank = this;
		}
		private void detach_AccountAvatars(AccountAvatar entity)
		{
			this.SendPropertyChanging();
			entity.SystemRank = null;
		}
		private void attach_StoreItems(StoreItem entity)
		{
			this.SendPropertyChanging();
			// Store items use the same back-reference name, SystemRank, so adding an item points
			// it at this rank.
			entity.SystemRank = this;
		}
		private void detach_StoreItems(StoreItem entity)
		{
			this.SendPropertyChanging();
			entity.SystemRank = null;
		}
		private void Initialize()
		{
			// Both sets are rebuilt with their callbacks on construction and again before
			// deserialization, which skips the constructor.
			this._AccountAvatars = new EntitySet<AccountAvatar>(new Action<AccountAvatar>(this.attach_AccountAvatars), new Action<AccountAvatar>(this.detach_AccountAvatars));
			this._StoreItems = new EntitySet<StoreItem>(new Action<StoreItem>(this.attach_StoreItems), new Action<StoreItem>(this.detach_StoreItems));
		}
		[OnDeserializing()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
		[OnSerializing()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			// True only between OnSerializing and OnSerialized; both collection getters read it.
			this.serializing = true;
		}
		[OnSerialized()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			this.serializing = false;
		}
	}

	[DataContract]
	[Table(Name="[System].[Role]")]
	[Description("[System].[Role]: Indexes:\r\nPK_Role (ID)")]
	public class SystemRole : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _ID;
		private EntitySet<SystemAccountToRole> _SystemAccountToRolesByRoleID;
		private bool serializing;
		public SystemRole()
		{
			this.Initialize();
		}
		[DataMember(Order=1)]
		[Description("[System].[Role].ID: Identifier\r\nPK_Role (ID)")]
		[Column(Storage="_ID", DbType="int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		/// <summary>
		/// Account-to-role rows join here on their RoleID column.
		/// </summary>
		[DataMember(Order=2, EmitDefaultValue=false)]
		[Association(Name="SystemRole_SystemAccountToRole", Storage="_SystemAccountToRolesByRoleID", ThisKey="ID", OtherKey="RoleID")]
		public EntitySet<SystemAccountToRole> SystemAccountToRolesByRoleID
		{
			get
			{
				// While serializing, an unloaded set of account links reads as null and is left
				// out.
				if(this.serializing && !this._SystemAccountToRolesByRoleID.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._SystemAccountToRolesByRoleID;
			}
			set
			{
				this._SystemAccountToRolesByRoleID.Assign(value);
			}
		}
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{
			if((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		private void attach_SystemAccountToRolesByRoleID(SystemAccountToRole entity)
		{
			this.SendPropertyChanging();
			// Adding a link row to this role sets its SystemRoleByRoleID here; detach clears it.
			entity.SystemRoleByRoleID = this;
		}
		private void detach_SystemAccountToRolesByRoleID(SystemAccountToRole entity)
		{
			this.SendPropertyChanging();
			entity.SystemRoleByRoleID = null;
		}
		private void Initialize()
		{
			// Rebuilt on construction and before deserialization, so the set and its callbacks are
			// never missing after either path.
			this._SystemAccountToRolesByRoleID = new EntitySet<SystemAccountToRole>(new Action<SystemAccountToRole>(this.attach_SystemAccountToRolesByRoleID), new Action<SystemAccountToRole>(this.detach_SystemAccountToRolesByRoleID));
		}
		[OnDeserializing()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
		[OnSerializing()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			this.serializing = true;
		}
		[OnSerialized()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			this.serializing = false;
		}
	}

	[DataContract]
	[Table(Name="[System].NameType")]
	[Description("[System].NameType: Indexes:\r\nPK_NameType (ID)")]
	public class SystemNameType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _ID;
		public SystemNameType()
		{
			this.Initialize();
		}
		[DataMember(Order=1)]
		[Description("[System].NameType.ID: Identifier\r\nPK_NameType (ID)")]
		[Column(Storage="_ID", DbType="int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{
			if((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Name types have no associations, so there is nothing to set up.
		/// </summary>
		private void Initialize()
		{
		}
		[OnDeserializing()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}

	[DataContract]
	[Table(Name="[System].NameBank")]
	[Description("[System].NameBank: Indexes:\r\nPK_NameBank (ID)")]
	public class SystemNameBank : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _ID;
		/// <summary>
		/// Nullable: a name bank row may have no gender, and null is a valid key meaning no link.
		/// </summary>
		private System.Nullable<int> _GenderID;
		private EntityRef<SiteGender> _SiteGender;
		public SystemNameBank()
		{
			this.Initialize();
		}
		[DataMember(Order=1)]
		[Description("[System].NameBank.ID: Identifier\r\nPK_NameBank (ID)")]
		[Column(Storage="_ID", DbType="int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		[DataMember(Order=2)]
		[Description("[System].NameBank.GenderID: Associated GenderID")]
		[Column(Storage="_GenderID", DbType="int")]
		public System.Nullable<int> GenderID
		{
			get
			{
				return this._GenderID;
			}
			set
			{
				// Nullable comparison: null to 3 is a change, null to null is not.
				if((this._GenderID != value))
				{
					// Once SiteGender is loaded or assigned, GenderID follows it and cannot be
					// changed directly; change SiteGender instead.
					if(this._SiteGender.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._GenderID = value;
					this.SendPropertyChanged("GenderID");
				}
			}
		}
		[Association(Name="SiteGender_SystemNameBank", Storage="_SiteGender", ThisKey="GenderID", OtherKey="ID", IsForeignKey=true)]
		public SiteGender SiteGender
		{
			get
			{
				return this._SiteGender.Entity;
			}
			set
			{
				SiteGender previousValue = this._SiteGender.Entity;
				// Passes on a different gender, or on any first assignment, so setting null on a
				// fresh row still records the reference.
				if(((previousValue != value) || (this._SiteGender.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if((previousValue != null))
					{
						// Cleared before Remove, so a call back into this setter with null finds
						// no change.
						this._SiteGender.Entity = null;
						previousValue.SystemNameBanks.Remove(this);
					}
					// Set before Add, so a call back from the gender's side with this same value
					// returns at the guard.
					this._SiteGender.Entity = value;
					if((value != null))
					{
						value.SystemNameBanks.Add(this);
						// Copies the key: a gender with ID 2 sets GenderID to 2, with no GenderID
						// change event.
						this._GenderID = value.ID;
					}
					else
					{
						// Clearing the gender sets GenderID to null, not 0, since the column
						// allows null.
						this._GenderID = default(System.Nullable<int>);
					}
					this.SendPropertyChanged("SiteGender");
				}
			}
		}
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{
			if((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		private void Initialize()
		{
			// Starts unloaded and unassigned, so GenderID can be set directly until SiteGender is
			// used.
			this._SiteGender = default(EntityRef<SiteGender>);
		}
		[OnDeserializing()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			// The constructor does not run on deserialization, so this resets the reference there.
			this.Initialize();
		}
	}
}
