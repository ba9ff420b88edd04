/*
 * LINQ to SQL entity classes for three tables: Avatar.Gear, a link row whose three-part key ties
 * an avatar to an item in a locker, and Avatar.ChestStyle and Avatar.FacialStructure, lookup rows
 * that many avatars point at. Each scalar setter runs the same sequence: partial hook,
 * PropertyChanging, store, PropertyChanged, partial hook. A DataContext tracking these objects
 * uses PropertyChanging to capture the values from before an edit. The association setters and
 * EntitySet callbacks keep both ends of a relationship in step and copy the parent's key into the
 * foreign key fields. The classes are also data contracts, so Initialize runs again before
 * deserialization, and a serializing flag keeps unloaded child collections out of the output.
 */
#pragma warning disable 1591

namespace MiveVik.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.ComponentModel.Design;
	using System.Runtime.Serialization;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Avatar.Gear")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.ComponentModel.Description(@"Avatar.Gear: Indexes:
PK_Gear_2 (LockerID, ItemID, AvatarID); 
IX_Gear (AvatarID)")]
	public partial class AvatarGear : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance is passed with every changing notification, so no arguments
		/// object is allocated per edit; handlers are not told which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// LockerID, ItemID and AvatarID together form the composite primary key, so a gear row is
		/// identified only by all three values.
		/// </summary>
		private long _LockerID;
		
		private long _ItemID;
		
		private long _AvatarID;
		
		/// <summary>
		/// Each EntityRef starts empty, with HasLoadedOrAssignedValue false, until the related
		/// entity is loaded or assigned.
		/// </summary>
		private EntityRef<AccountAvatar> _AccountAvatar;
		
		private EntityRef<AvatarItemToLocker> _AvatarItemToLocker;
		
		private EntityRef<StoreItem> _StoreItem;

		[global::System.ComponentModel.Description("Avatar.Gear.LockerID: PK_Gear_2 (LockerID, ItemID, AvatarID)")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LockerID", DbType="bigint NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public long LockerID
		{
			get
			{
				return this._LockerID;
			}
			set
			{
				// Assigning the current value does nothing, so no events or hooks fire.
				if ((this._LockerID != value))
				{
					// Once the locker link is loaded or assigned, the raw key is frozen and this
					// throws ForeignKeyReferenceAlreadyHasValueException; the key changes only
					// through the AvatarItemToLocker property, which rewrites LockerID and ItemID
					// together.
					if (this._AvatarItemToLocker.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// The hook sees the new value before the object changes, and PropertyChanging
					// fires before the store so tracking can record the old value.
					this.OnLockerIDChanging(value);
					this.SendPropertyChanging();
					this._LockerID = value;
					this.SendPropertyChanged("LockerID");
					this.OnLockerIDChanged();
				}
			}
		}
		
		[global::System.ComponentModel.Description("Avatar.Gear.ItemID: PK_Gear_2 (LockerID, ItemID, AvatarID)")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemID", DbType="bigint NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public long ItemID
		{
			get
			{
				return this._ItemID;
			}
			set
			{
				if ((this._ItemID != value))
				{
					// ItemID takes part in two associations, the locker link and the store item,
					// so either one being loaded or assigned blocks a direct change.
					if (this._AvatarItemToLocker.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					if (this._StoreItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnItemIDChanging(value);
					this.SendPropertyChanging();
					this._ItemID = value;
					this.SendPropertyChanged("ItemID");
					this.OnItemIDChanged();
				}
			}
		}
		
		[global::System.ComponentModel.Description("Avatar.Gear.AvatarID: PK_Gear_2 (LockerID, ItemID, AvatarID); \r\nIX_Gear (AvatarID)")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AvatarID", DbType="bigint NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public long AvatarID
		{
			get
			{
				return this._AvatarID;
			}
			set
			{
				if ((this._AvatarID != value))
				{
					// AvatarID is also the foreign key to AccountAvatar, so it is frozen once that
					// reference is loaded or assigned.
					if (this._AccountAvatar.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAvatarIDChanging(value);
					this.SendPropertyChanging();
					this._AvatarID = value;
					this.SendPropertyChanged("AvatarID");
					this.OnAvatarIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Links AvatarID on this row to ID on the avatar; IsForeignKey marks this side as the
		/// child that holds the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AccountAvatar_AvatarGear", Storage="_AccountAvatar", ThisKey="AvatarID", OtherKey="ID", IsForeignKey=true)]
		public AccountAvatar AccountAvatar
		{
			get
			{
				return this._AccountAvatar.Entity;
			}
			set
			{
				AccountAvatar previousValue = this._AccountAvatar.Entity;
				// The second condition lets a first assignment go through even when it matches the
				// current empty value. For example, on a new gear row, setting AccountAvatar to
				// null finds null == null but HasLoadedOrAssignedValue false. The block still
				// runs, marks the reference as assigned, and sets AvatarID to 0.
				if (((previousValue != value) 
							|| (this._AccountAvatar.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old avatar's collection is updated.
						// If that removal calls back into this setter with null, previousValue and
						// value are both null and the reference is already assigned, so the nested
						// call does nothing instead of recursing.
						this._AccountAvatar.Entity = null;
						previousValue.AvatarGears.Remove(this);
					}
					this._AccountAvatar.Entity = value;
					if ((value != null))
					{
						// The new parent's collection is updated first, then its ID is written
						// straight into the field. The AvatarID setter would throw here because
						// the reference is now assigned, and it would also raise a second
						// notification.
						value.AvatarGears.Add(this);
						this._AvatarID = value.ID;
					}
					else
					{
						// Clearing the reference resets the key to 0, not to any earlier value.
						this._AvatarID = default(long);
					}
					this.SendPropertyChanged("AccountAvatar");
				}
			}
		}
		
		/// <summary>
		/// A two-column association: LockerID and ItemID must match the same pair on the
		/// locker-item row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AvatarItemToLocker_AvatarGear", Storage="_AvatarItemToLocker", ThisKey="LockerID,ItemID", OtherKey="LockerID,ItemID", IsForeignKey=true)]
		public AvatarItemToLocker AvatarItemToLocker
		{
			get
			{
				return this._AvatarItemToLocker.Entity;
			}
			set
			{
				AvatarItemToLocker previousValue = this._AvatarItemToLocker.Entity;
				if (((previousValue != value) 
							|| (this._AvatarItemToLocker.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AvatarItemToLocker.Entity = null;
						previousValue.AvatarGears.Remove(this);
					}
					this._AvatarItemToLocker.Entity = value;
					if ((value != null))
					{
						value.AvatarGears.Add(this);
						// Both key parts are copied from the new parent in one step, so they
						// always come from the same locker-item row.
						this._LockerID = value.LockerID;
						this._ItemID = value.ItemID;
					}
					else
					{
						// Both key parts drop to 0 together when the locker link is removed.
						this._LockerID = default(long);
						this._ItemID = default(long);
					}
					this.SendPropertyChanged("AvatarItemToLocker");
				}
			}
		}
		
		/// <summary>
		/// ItemID is shared with the locker association, so whichever of the two links is set last
		/// decides the stored ItemID. For example, a locker row with ItemID 7 followed by a
		/// StoreItem with ID 9 leaves ItemID at 9.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="StoreItem_AvatarGear", Storage="_StoreItem", ThisKey="ItemID", OtherKey="ID", IsForeignKey=true)]
		public StoreItem StoreItem
		{
			get
			{
				return this._StoreItem.Entity;
			}
			set
			{
				StoreItem previousValue = this._StoreItem.Entity;
				if (((previousValue != value) 
							|| (this._StoreItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._StoreItem.Entity = null;
						previousValue.AvatarGears.Remove(this);
					}
					this._StoreItem.Entity = value;
					if ((value != null))
					{
						value.AvatarGears.Add(this);
						// The StoreItem's ID becomes ItemID directly, bypassing the setter's
						// checks, as in the other association setters.
						this._ItemID = value.ID;
					}
					else
					{
						this._ItemID = default(long);
					}
					this.SendPropertyChanged("StoreItem");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// With no subscriber this does nothing; it is virtual so a derived class can change how
		/// notifications are raised.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each changed event gets a new arguments object carrying the
		/// property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		public AvatarGear()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Shared by the constructor and OnDeserializing, because data-contract deserialization
		/// does not run constructors; without it the EntityRef fields and the OnCreated hook would
		/// be skipped on deserialized objects.
		/// </summary>
		private void Initialize()
		{
			this._AccountAvatar = default(EntityRef<AccountAvatar>);
			this._AvatarItemToLocker = default(EntityRef<AvatarItemToLocker>);
			this._StoreItem = default(EntityRef<StoreItem>);
			OnCreated();
		}
		
		/// <summary>
		/// Runs before members are read, so deserialized values land on a freshly initialised
		/// object.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Partial methods with no body in another part of the class are removed along with every
		/// call to them, so these hooks cost nothing unless implemented.
		/// </summary>
		partial void OnCreated();

		partial void OnLockerIDChanging(long value);

		partial void OnLockerIDChanged();

		partial void OnItemIDChanging(long value);

		partial void OnItemIDChanged();

		partial void OnAvatarIDChanging(long value);

		partial void OnAvatarIDChanged();
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Avatar.ChestStyle")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.ComponentModel.Description(@"Avatar.ChestStyle: Contains the chest gear information
Indexes:
PK_ChestStyle (ID)")]
	public partial class AvatarChestStyle : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// ID is a database identity: IsDbGenerated leaves it out of inserts, and AutoSync.OnInsert
		/// reads the new value back afterwards. The setter has no foreign key checks because this
		/// table is only the referenced side.
		/// </summary>
		private int _ID;
		
		private string _Name;
		
		private bool _IsEnabled;
		
		/// <summary>
		/// CreatedDate is generated by the database and, with AutoSync.Always, re-read after each
		/// insert and update, so a value set in code is replaced.
		/// </summary>
		private System.DateTime _CreatedDate;
		
		/// <summary>
		/// Holds the avatars whose ChestStyleID equals this ID; it is built with attach and detach
		/// callbacks in Initialize.
		/// </summary>
		private EntitySet<AccountAvatar> _AccountAvatars;
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized, and read only by the AccountAvatars
		/// getter.
		/// </summary>
		private bool serializing;

		[global::System.ComponentModel.Description("Avatar.ChestStyle.ID: PK_ChestStyle (ID)")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if ((this._ID != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.ComponentModel.Description("Avatar.ChestStyle.Name: The UI display text for the chest style")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="nvarchar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		[global::System.ComponentModel.Description("Avatar.ChestStyle.IsEnabled")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEnabled", DbType="bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public bool IsEnabled
		{
			get
			{
				return this._IsEnabled;
			}
			set
			{
				if ((this._IsEnabled != value))
				{
					this.OnIsEnabledChanging(value);
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
					this.OnIsEnabledChanged();
				}
			}
		}
		
		[global::System.ComponentModel.Description("Avatar.ChestStyle.CreatedDate")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public System.DateTime CreatedDate
		{
			get
			{
				return this._CreatedDate;
			}
			set
			{
				if ((this._CreatedDate != value))
				{
					this.OnCreatedDateChanging(value);
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
					this.OnCreatedDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AvatarChestStyle_AccountAvatar", Storage="_AccountAvatars", ThisKey="ID", OtherKey="ChestStyleID")]
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public EntitySet<AccountAvatar> AccountAvatars
		{
			get
			{
				// During serialization an unloaded collection is reported as null, so the
				// serializer does not trigger a lazy load; with EmitDefaultValue=false the member
				// is then left out.
				if ((serializing 
							&& (this._AccountAvatars.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._AccountAvatars;
			}
			set
			{
				// Assign replaces the set's contents with the given items instead of replacing the
				// EntitySet itself, so the attach and detach callbacks stay wired.
				this._AccountAvatars.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		public AvatarChestStyle()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Called by the EntitySet when an avatar is added. Setting the avatar's back-reference
		/// makes that side update its own foreign key, and the changing notification lets tracking
		/// see this entity as modified.
		/// </summary>
		private void attach_AccountAvatars(AccountAvatar entity)
		{
			this.SendPropertyChanging();
			entity.AvatarChestStyle = this;
		}
		
		/// <summary>
		/// Called when an avatar is removed; clearing the back-reference drops that avatar's link
		/// to this style.
		/// </summary>
		private void detach_AccountAvatars(AccountAvatar entity)
		{
			this.SendPropertyChanging();
			entity.AvatarChestStyle = null;
		}
		
		private void Initialize()
		{
			// A fresh EntitySet is created here on every construction and deserialization, so its
			// callbacks always point at this instance.
			this._AccountAvatars = new EntitySet<AccountAvatar>(new Action<AccountAvatar>(this.attach_AccountAvatars), new Action<AccountAvatar>(this.detach_AccountAvatars));
			OnCreated();
		}
		
		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			// Set just before serialization starts so the collection getter can hide unloaded
			// data.
			this.serializing = true;
		}
		
		[global::System.Runtime.Serialization.OnSerialized()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			// Cleared afterwards so normal access to AccountAvatars lazy-loads again.
			this.serializing = false;
		}
		
		partial void OnCreated();

		partial void OnIDChanging(int value);

		partial void OnIDChanged();

		partial void OnNameChanging(string value);

		partial void OnNameChanged();

		partial void OnIsEnabledChanging(bool value);

		partial void OnIsEnabledChanged();

		partial void OnCreatedDateChanging(System.DateTime value);

		partial void OnCreatedDateChanged();
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Avatar.FacialStructure")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.ComponentModel.Description(@"Avatar.FacialStructure: Contains the facial structure information
Indexes:
PK_FacialStructure (ID)")]
	public partial class AvatarFacialStructure : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Name;
		
		private bool _IsEnabled;
		
		private System.DateTime _CreatedDate;
		
		private EntitySet<AccountAvatar> _AccountAvatars;
		
		private bool serializing;

		/// <summary>
		/// Same identity key setup as the chest style: generated on insert and read back.
		/// </summary>
		[global::System.ComponentModel.Description("Avatar.FacialStructure.ID: PK_FacialStructure (ID)")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if ((this._ID != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.ComponentModel.Description("Avatar.FacialStructure.Name: The UI display text for the facial structure")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="nvarchar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		[global::System.ComponentModel.Description("Avatar.FacialStructure.IsEnabled")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEnabled", DbType="bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public bool IsEnabled
		{
			get
			{
				return this._IsEnabled;
			}
			set
			{
				if ((this._IsEnabled != value))
				{
					this.OnIsEnabledChanging(value);
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
					this.OnIsEnabledChanged();
				}
			}
		}
		
		/// <summary>
		/// Generated by the database and refreshed after each insert and update, so values set in
		/// code do not last.
		/// </summary>
		[global::System.ComponentModel.Description("Avatar.FacialStructure.CreatedDate")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public System.DateTime CreatedDate
		{
			get
			{
				return this._CreatedDate;
			}
			set
			{
				if ((this._CreatedDate != value))
				{
					this.OnCreatedDateChanging(value);
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
					this.OnCreatedDateChanged();
				}
			}
		}
		
		/// <summary>
		/// The avatars are matched on their FacialStructureID column against this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AvatarFacialStructure_AccountAvatar", Storage="_AccountAvatars", ThisKey="ID", OtherKey="FacialStructureID")]
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public EntitySet<AccountAvatar> AccountAvatars
		{
			get
			{
				// As with the chest style, an unloaded collection is hidden as null during
				// serialization to avoid a database load.
				if ((serializing 
							&& (this._AccountAvatars.HasLoadedOrAssignedValues == false)))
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		public AvatarFacialStructure()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// The EntitySet's add callback, which keeps each added avatar's AvatarFacialStructure
		/// pointing at this row.
		/// </summary>
		private void attach_AccountAvatars(AccountAvatar entity)
		{
			this.SendPropertyChanging();
			entity.AvatarFacialStructure = this;
		}
		
		/// <summary>
		/// The remove callback, which clears the avatar's reference so its side no longer points
		/// here.
		/// </summary>
		private void detach_AccountAvatars(AccountAvatar entity)
		{
			this.SendPropertyChanging();
			entity.AvatarFacialStructure = null;
		}
		
		/// <summary>
		/// Rebuilds the child collection and runs OnCreated, for both new and deserialized objects.
		/// </summary>
		private void Initialize()
		{
			this._AccountAvatars = new EntitySet<AccountAvatar>(new Action<AccountAvatar>(this.attach_AccountAvatars), new Action<AccountAvatar>(this.detach_AccountAvatars));
			OnCreated();
		}
		
		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			// The flag brackets serialization; OnSerialized below clears it again.
			this.serializing = true;
		}
		
		[global::System.Runtime.Serialization.OnSerialized()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			this.serializing = false;
		}
		
		partial void OnCreated();

		partial void OnIDChanging(int value);

		partial void OnIDChanged();

		partial void OnNameChanging(string value);

		partial void OnNameChanged();

		partial void OnIsEnabledChanging(bool value);

		partial void OnIsEnabledChanged();

		partial void OnCreatedDateChanging(System.DateTime value);

		partial void OnCreatedDateChanged();
	}
}
#pragma warning restore 1591
