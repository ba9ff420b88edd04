/*
 * Defines LINQ to SQL entity classes for three tables: a link between lockers and store items, a
 * list of log types, and log entries. Each property setter raises PropertyChanging before the
 * write and PropertyChanged after it, so a DataContext can track the change. A foreign-key ID and
 * its object reference are kept in step in both directions: assigning the reference writes the ID
 * and moves this object between the two sides' collections, and changing the raw ID once the
 * reference is loaded throws. The serialization hooks rebuild the reference holders after
 * deserialization and, where a class has child collections, hide any unloaded collection while
 * serializing.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace MiveVik.Data
{
	[DataContract]
	[Description("Avatar.ItemToLocker: This is the association table between the items that we have available and the items that someone has purchased and has in their item contains (refridgerator or locker, currently).\r\nIndexes:\r\nPK_GearToLocker (LockerID, ItemID)")]
	[Table(Name = "Avatar.ItemToLocker")]
	public class AvatarItemToLocker : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// call, so listeners learn that this object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private long _LockerID;
		private long _ItemID;
		private DateTime _CreatedDate;
		private EntitySet<AvatarGear> _AvatarGears;
		private EntityRef<StoreItem> _StoreItem;
		private EntityRef<AccountLocker> _AccountLocker;
		/// <summary>
		/// True only between OnSerializing and OnSerialized; the AvatarGears getter reads it.
		/// </summary>
		private bool serializing;

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		public AvatarItemToLocker()
		{
			// A serializer that skips constructors would leave these fields unset, which is why
			// OnDeserializing calls Initialize as well.
			this.Initialize();
		}

		[Column(Storage = "_LockerID", DbType = "bigint NOT NULL", IsPrimaryKey = true)]
		[Description("Avatar.ItemToLocker.LockerID: Associated LockerID \r\nPK_GearToLocker (LockerID, ItemID)")]
		[DataMember(Order = 1)]
		public long LockerID
		{
			get
			{
				return this._LockerID;
			}
			set
			{
				// Assigning the value already held raises no events and skips the foreign-key
				// check.
				if (this._LockerID != value)
				{
					// Once the AccountLocker reference is loaded or assigned, the key must change
					// through that reference; writing the raw ID would leave the ID and the
					// referenced object disagreeing, so the setter throws.
					if (this._AccountLocker.HasLoadedOrAssignedValue)
					{
						throw new ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LockerID = value;
					this.SendPropertyChanged("LockerID");
				}
			}
		}

		[Description("Avatar.ItemToLocker.ItemID: Associated GearID\r\nPK_GearToLocker (LockerID, ItemID)")]
		[Column(Storage = "_ItemID", DbType = "bigint NOT NULL", IsPrimaryKey = true)]
		[DataMember(Order = 2)]
		public long ItemID
		{
			get
			{
				return this._ItemID;
			}
			set
			{
				if (this._ItemID != value)
				{
					if (this._StoreItem.HasLoadedOrAssignedValue)
					{
						throw new ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ItemID = value;
					this.SendPropertyChanged("ItemID");
				}
			}
		}

		[Description("Avatar.ItemToLocker.CreatedDate")]
		[DataMember(Order = 3)]
		[Column(Storage = "_CreatedDate", AutoSync = AutoSync.Always, DbType = "datetime NOT NULL", IsDbGenerated = true)]
		public DateTime CreatedDate
		{
			get
			{
				return this._CreatedDate;
			}
			set
			{
				if (this._CreatedDate != value)
				{
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
				}
			}
		}

		/// <summary>
		/// EmitDefaultValue = false combined with the null the getter returns during serialization
		/// leaves an unloaded set out of the output.
		/// </summary>
		[DataMember(Order = 4, EmitDefaultValue = false)]
		[Association(Name = "AvatarItemToLocker_AvatarGear", Storage = "_AvatarGears", ThisKey = "LockerID,ItemID", OtherKey = "LockerID,ItemID")]
		public EntitySet<AvatarGear> AvatarGears
		{
			get
			{
				// A set that was never loaded or assigned reports false here; returning null while
				// serializing avoids enumerating it, which could start a deferred database load.
				if (this.serializing && !this._AvatarGears.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._AvatarGears;
			}
			set
			{
				// Assign replaces the set's contents, and each entity added or removed passes
				// through attach_AvatarGears or detach_AvatarGears.
				this._AvatarGears.Assign(value);
			}
		}

		[Association(Name = "StoreItem_AvatarItemToLocker", Storage = "_StoreItem", ThisKey = "ItemID", OtherKey = "ID", IsForeignKey = true)]
		public StoreItem StoreItem
		{
			get
			{
				return this._StoreItem.Entity;
			}
			set
			{
				StoreItem previousValue = this._StoreItem.Entity;
				// The second test lets the first assignment through even when both the old and new
				// values are null, which marks the reference as assigned.
				if (previousValue != value || !this._StoreItem.HasLoadedOrAssignedValue)
				{
					this.SendPropertyChanging();
					if (previousValue != null)
					{
						// The reference is cleared before Remove, so any call from the other
						// side's collection back into this setter finds null on both sides and
						// does nothing.
						this._StoreItem.Entity = null;
						previousValue.AvatarItemToLockers.Remove(this);
					}
					this._StoreItem.Entity = value;
					if (value != null)
					{
						value.AvatarItemToLockers.Add(this);
						// Example: moving from an item with ID 5 to one with ID 9 removes this
						// from the first item's collection, adds it to the second, and sets
						// _ItemID to 9. The field is written directly because the ItemID setter
						// would throw now that the reference holds a value.
						this._ItemID = value.ID;
					}
					else
					{
						// With no item, the key falls back to 0.
						this._ItemID = default(long);
					}
					this.SendPropertyChanged("StoreItem");
				}
			}
		}

		[Association(Name = "AccountLocker_AvatarItemToLocker", Storage = "_AccountLocker", ThisKey = "LockerID", OtherKey = "ID", IsForeignKey = true)]
		public AccountLocker AccountLocker
		{
			get
			{
				return this._AccountLocker.Entity;
			}
			set
			{
				// Works like the StoreItem setter: the old locker's collection loses this object,
				// the new one gains it, and _LockerID follows the new locker's ID, or becomes 0
				// for null.
				AccountLocker previousValue = this._AccountLocker.Entity;
				if (previousValue != value || !this._AccountLocker.HasLoadedOrAssignedValue)
				{
					this.SendPropertyChanging();
					if (previousValue != null)
					{
						this._AccountLocker.Entity = null;
						previousValue.AvatarItemToLockers.Remove(this);
					}
					this._AccountLocker.Entity = value;
					if (value != null)
					{
						value.AvatarItemToLockers.Add(this);
						this._LockerID = value.ID;
					}
					else
					{
						this._LockerID = default(long);
					}
					this.SendPropertyChanged("AccountLocker");
				}
			}
		}

		/// <summary>
		/// Called before each field write.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Unlike the changing event, each call creates new arguments that carry the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// The EntitySet calls this when a gear is added. It points the gear's AvatarItemToLocker
		/// back at this object, and it also raises PropertyChanging here, because the collection is
		/// counted as part of this object.
		/// </summary>
		private void attach_AvatarGears(AvatarGear entity)
		{
			this.SendPropertyChanging();
			entity.AvatarItemToLocker = this;
		}

		/// <summary>
		/// Called when a gear leaves the set; it clears the gear's back reference.
		/// </summary>
		private void detach_AvatarGears(AvatarGear entity)
		{
			this.SendPropertyChanging();
			entity.AvatarItemToLocker = null;
		}

		/// <summary>
		/// Used by both the constructor and OnDeserializing. The EntitySet is created with the
		/// attach and detach callbacks wired in, and the default EntityRefs start out neither
		/// loaded nor assigned.
		/// </summary>
		private void Initialize()
		{
			this._AvatarGears = new EntitySet<AvatarGear>(new Action<AvatarGear>(this.attach_AvatarGears), new Action<AvatarGear>(this.detach_AvatarGears));
			this._StoreItem = default(EntityRef<StoreItem>);
			this._AccountLocker = default(EntityRef<AccountLocker>);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[OnSerializing]
		public void OnSerializing(StreamingContext context)
		{
			// Makes the AvatarGears getter return null for an unloaded set until OnSerialized
			// resets the flag.
			this.serializing = true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[OnSerialized]
		public void OnSerialized(StreamingContext context)
		{
			this.serializing = false;
		}
	}

	/// <summary>
	/// Lookup row for log types; its ID is the parent key of SystemLog.LogTypeID, and its
	/// SystemLogs set lists the entries of this type.
	/// </summary>
	[Description("[System].LogType: Contains the system log types\r\nIndexes:\r\nPK_LogType (ID)")]
	[Table(Name = "[System].LogType")]
	[DataContract]
	public class SystemLogType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _ID;
		private string _Name;
		private bool _IsEnabled;
		private DateTime _CreatedDate;
		private EntitySet<SystemLog> _SystemLogs;
		private bool serializing;

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		public SystemLogType()
		{
			this.Initialize();
		}

		[Description("[System].LogType.ID: Identifier\r\nPK_LogType (ID)")]
		[Column(Storage = "_ID", AutoSync = AutoSync.OnInsert, DbType = "int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
		[DataMember(Order = 1)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if (this._ID != value)
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}

		[DataMember(Order = 2)]
		[Column(Storage = "_Name", DbType = "nvarchar(50) NOT NULL", CanBeNull = false)]
		[Description("[System].LogType.Name")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if (this._Name != value)
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}

		[Column(Storage = "_IsEnabled", DbType = "bit NOT NULL")]
		[DataMember(Order = 3)]
		[Description("[System].LogType.IsEnabled")]
		public bool IsEnabled
		{
			get
			{
				return this._IsEnabled;
			}
			set
			{
				if (this._IsEnabled != value)
				{
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
				}
			}
		}

		[DataMember(Order = 4)]
		[Description("[System].LogType.CreatedDate")]
		[Column(Storage = "_CreatedDate", AutoSync = AutoSync.Always, DbType = "datetime NOT NULL", IsDbGenerated = true)]
		public DateTime CreatedDate
		{
			get
			{
				return this._CreatedDate;
			}
			set
			{
				if (this._CreatedDate != value)
				{
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
				}
			}
		}

		[Association(Name = "SystemLogType_SystemLog", Storage = "_SystemLogs", ThisKey = "ID", OtherKey = "LogTypeID")]
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public EntitySet<SystemLog> SystemLogs
		{
			get
			{
				// Same rule as AvatarGears: while serializing, an unloaded set is returned as null
				// and left out of the output.
				if (this.serializing && !this._SystemLogs.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._SystemLogs;
			}
			set
			{
				this._SystemLogs.Assign(value);
			}
		}

		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Setting the log's SystemLogType also writes its LogTypeID from this object's ID, so
		/// adding a log to a type with ID 3 gives that log LogTypeID 3.
		/// </summary>
		private void attach_SystemLogs(SystemLog entity)
		{
			this.SendPropertyChanging();
			entity.SystemLogType = this;
		}

		/// <summary>
		/// Removing a log from the set clears its SystemLogType, which sets its LogTypeID to 0.
		/// </summary>
		private void detach_SystemLogs(SystemLog entity)
		{
			this.SendPropertyChanging();
			entity.SystemLogType = null;
		}

		private void Initialize()
		{
			// Only the collection needs setting up; this class holds no EntityRef fields.
			this._SystemLogs = new EntitySet<SystemLog>(new Action<SystemLog>(this.attach_SystemLogs), new Action<SystemLog>(this.detach_SystemLogs));
		}

		[OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			// Recreates the EntitySet that a serializer that skips constructors would leave null.
			this.Initialize();
		}

		[OnSerializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			this.serializing = true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[OnSerialized]
		public void OnSerialized(StreamingContext context)
		{
			this.serializing = false;
		}
	}

	/// <summary>
	/// Log entry that refers to one log type and, optionally, one account; it has no child
	/// collections, so unlike the other classes it has no serializing flag.
	/// </summary>
	[Table(Name = "[System].[Log]")]
	[DataContract]
	[Description("[System].[Log]: Contains the system log information. We will store the majority of all of the financial, outage, system, etc messages in thsi table. It will be used for diagnostic purposes as well as notifying a client of an issues / purchase, etc.\r\nIndexes:\r\nPK_Log (ID)")]
	public class SystemLog : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private long _ID;
		private int _LogTypeID;
		/// <summary>
		/// Nullable because the AccountID column allows NULL, so an entry can have no account.
		/// </summary>
		private Nullable<long> _AccountID;
		private DateTime _CreatedDate;
		private EntityRef<SystemAccount> _SystemAccount;
		private EntityRef<SystemLogType> _SystemLogType;

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		public SystemLog()
		{
			this.Initialize();
		}

		[Description("[System].[Log].ID: Identifier\r\nPK_Log (ID)")]
		[Column(Storage = "_ID", AutoSync = AutoSync.OnInsert, DbType = "bigint NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
		[DataMember(Order = 1)]
		public long ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if (this._ID != value)
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}

		[Column(Storage = "_LogTypeID", DbType = "int NOT NULL")]
		[DataMember(Order = 2)]
		[Description("[System].[Log].LogTypeID")]
		public int LogTypeID
		{
			get
			{
				return this._LogTypeID;
			}
			set
			{
				// Same guard as the other foreign keys: once SystemLogType is loaded or assigned,
				// LogTypeID can change only through that reference.
				if (this._LogTypeID != value)
				{
					if (this._SystemLogType.HasLoadedOrAssignedValue)
					{
						throw new ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LogTypeID = value;
					this.SendPropertyChanged("LogTypeID");
				}
			}
		}

		[Description("[System].[Log].AccountID")]
		[Column(Storage = "_AccountID", DbType = "bigint")]
		[DataMember(Order = 3)]
		public Nullable<long> AccountID
		{
			get
			{
				return this._AccountID;
			}
			set
			{
				// Comparing two nullables treats null and null as equal and null and any number as
				// different, so moving between null and a value still runs the check.
				if (this._AccountID != value)
				{
					if (this._SystemAccount.HasLoadedOrAssignedValue)
					{
						throw new ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AccountID = value;
					this.SendPropertyChanged("AccountID");
				}
			}
		}

		[DataMember(Order = 4)]
		[Description("[System].[Log].CreatedDate")]
		[Column(Storage = "_CreatedDate", AutoSync = AutoSync.Always, DbType = "datetime NOT NULL", IsDbGenerated = true)]
		public DateTime CreatedDate
		{
			get
			{
				return this._CreatedDate;
			}
			set
			{
				if (this._CreatedDate != value)
				{
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
				}
			}
		}

		[Association(Name = "SystemAccount_SystemLog", Storage = "_SystemAccount", ThisKey = "AccountID", OtherKey = "ID", IsForeignKey = true)]
		public SystemAccount SystemAccount
		{
			get
			{
				return this._SystemAccount.Entity;
			}
			set
			{
				SystemAccount previousValue = this._SystemAccount.Entity;
				if (previousValue != value || !this._SystemAccount.HasLoadedOrAssignedValue)
				{
					this.SendPropertyChanging();
					if (previousValue != null)
					{
						this._SystemAccount.Entity = null;
						previousValue.SystemLogs.Remove(this);
					}
					this._SystemAccount.Entity = value;
					if (value != null)
					{
						value.SystemLogs.Add(this);
						// The long ID is converted implicitly into the nullable field.
						this._AccountID = value.ID;
					}
					else
					{
						// The default of Nullable<long> is null, so detaching the account stores
						// NULL instead of 0.
						this._AccountID = default(Nullable<long>);
					}
					this.SendPropertyChanged("SystemAccount");
				}
			}
		}

		[Association(Name = "SystemLogType_SystemLog", Storage = "_SystemLogType", ThisKey = "LogTypeID", OtherKey = "ID", IsForeignKey = true)]
		public SystemLogType SystemLogType
		{
			get
			{
				return this._SystemLogType.Entity;
			}
			set
			{
				SystemLogType previousValue = this._SystemLogType.Entity;
				// Same pattern as SystemAccount; the entry moves between the old and new type's
				// SystemLogs collections.
				if (previousValue != value || !this._SystemLogType.HasLoadedOrAssignedValue)
				{
					this.SendPropertyChanging();
					if (previousValue != null)
					{
						this._SystemLogType.Entity = null;
						previousValue.SystemLogs.Remove(this);
					}
					this._SystemLogType.Entity = value;
					if (value != null)
					{
						value.SystemLogs.Add(this);
						this._LogTypeID = value.ID;
					}
					else
					{
						// Detaching the type sets LogTypeID to 0.
						this._LogTypeID = default(int);
					}
					this.SendPropertyChanged("SystemLogType");
				}
			}
		}

		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void Initialize()
		{
			// Both references start out neither loaded nor assigned, so the LogTypeID and
			// AccountID setters accept raw values until a reference is set.
			this._SystemAccount = default(EntityRef<SystemAccount>);
			this._SystemLogType = default(EntityRef<SystemLogType>);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			// Resets the reference holders, because a serializer that skips constructors does not
			// run Initialize otherwise.
			this.Initialize();
		}
	}
}
