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

	/// <summary>
	/// Both MailingListID and MailingListSubscriberID are marked IsPrimaryKey, so the key is the
	/// pair and there is one row per list and subscriber combination, carrying that pair's IP
	/// address and update preference.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Site.MailingListSubscriberToMailingList")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.ComponentModel.DescriptionAttribute("Site.MailingListSubscriberToMailingList: Links the MailingListSubscriber to the Ma"+
	  "iling"+
	  "List \r\n"+
	  "Indexes:\r\n"+
	  "PK_SubscriberToMailingList (MailingListID, MailingListSubscriberID)")]
	public class SiteMailingListSubscriberToMailingList : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging notice,
		/// since the notice carries no property name and never needs a new object.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _MailingListID;
		
		private int _MailingListSubscriberID;
		
		private string _IPAddress;
		
		private System.Nullable<bool> _ReceiveUpdates;
		
		private System.DateTime _ModifiedDate;
		
		/// <summary>
		/// An EntityRef starts empty; HasLoadedOrAssignedValue stays false until the reference is
		/// loaded from the database or assigned through the SiteMailingList setter.
		/// </summary>
		private EntityRef<SiteMailingList> _SiteMailingList;
		
		private EntityRef<SiteMailingListSubscriber> _SiteMailingListSubscriber;
		
		public SiteMailingListSubscriberToMailingList()
		{
			// Initialize is also called from OnDeserializing, because data contract
			// deserialization creates the object without running this constructor.
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MailingListID", DbType="int NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.ComponentModel.DescriptionAttribute("Site.MailingListSubscriberToMailingList.MailingListID: PK_SubscriberToMailingL"+
		  "ist (MailingListID, MailingListSubscriberID)")]
		public int MailingListID
		{
			get
			{
				return this._MailingListID;
			}
			set
			{
				// Skipping equal values means no events are raised and the tracker does not see
				// the row as modified.
				if ((this._MailingListID != value))
				{
					// Once the SiteMailingList reference is loaded or assigned, the key must
					// follow it, so a direct key edit throws; change the list through the
					// SiteMailingList property instead.
					if (this._SiteMailingList.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// The changing notice must come before the field write so a listening tracker
					// can still record the original value.
					this.SendPropertyChanging();
					this._MailingListID = value;
					this.SendPropertyChanged("MailingListID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.ComponentModel.DescriptionAttribute("Site.MailingListSubscriberToMailingList.MailingListSubscriberID: PK_Subscribe"+
		  "rToMailingList (MailingListID, MailingListSubscriberID)")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MailingListSubscriberID", DbType="int NOT NULL", IsPrimaryKey=true)]
		public int MailingListSubscriberID
		{
			get
			{
				return this._MailingListSubscriberID;
			}
			set
			{
				if ((this._MailingListSubscriberID != value))
				{
					// Same rule as MailingListID, here guarding against the key drifting from a
					// loaded or assigned SiteMailingListSubscriber.
					if (this._SiteMailingListSubscriber.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MailingListSubscriberID = value;
					this.SendPropertyChanged("MailingListSubscriberID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false and varchar(20) describe the column only; this setter does no null or
		/// length check itself.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IPAddress", DbType="varchar(20) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.ComponentModel.DescriptionAttribute("Site.MailingListSubscriberToMailingList.IPAddress")]
		public string IPAddress
		{
			get
			{
				return this._IPAddress;
			}
			set
			{
				if ((this._IPAddress != value))
				{
					this.SendPropertyChanging();
					this._IPAddress = value;
					this.SendPropertyChanged("IPAddress");
				}
			}
		}
		
		/// <summary>
		/// ReceiveUpdates is nullable, so null is a distinct third state; going from null to false
		/// counts as a change and raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReceiveUpdates", DbType="bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[global::System.ComponentModel.DescriptionAttribute("Site.MailingListSubscriberToMailingList.ReceiveUpdates")]
		public System.Nullable<bool> ReceiveUpdates
		{
			get
			{
				return this._ReceiveUpdates;
			}
			set
			{
				if ((this._ReceiveUpdates != value))
				{
					this.SendPropertyChanging();
					this._ReceiveUpdates = value;
					this.SendPropertyChanged("ReceiveUpdates");
				}
			}
		}
		
		/// <summary>
		/// IsDbGenerated with AutoSync.Always means the database supplies this value and it is read
		/// back after every insert and update, replacing whatever was set here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		[global::System.ComponentModel.DescriptionAttribute("Site.MailingListSubscriberToMailingList.ModifiedDate")]
		public System.DateTime ModifiedDate
		{
			get
			{
				return this._ModifiedDate;
			}
			set
			{
				if ((this._ModifiedDate != value))
				{
					this.SendPropertyChanging();
					this._ModifiedDate = value;
					this.SendPropertyChanged("ModifiedDate");
				}
			}
		}
		
		/// <summary>
		/// DeleteOnNull=true means setting SiteMailingList to null marks this link row for deletion
		/// on SubmitChanges rather than saving it with an empty key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SiteMailingList_SiteMailingListSubscriberToMailingList", Storage="_SiteMailingList", ThisKey="MailingListID", OtherKey="ID", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public SiteMailingList SiteMailingList
		{
			get
			{
				return this._SiteMailingList.Entity;
			}
			set
			{
				SiteMailingList previousValue = this._SiteMailingList.Entity;
				// The second test lets the body run on the first assignment even when the value
				// matches, so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._SiteMailingList.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if the old parent's
						// collection answers the removal by assigning null back here, this setter
						// finds previousValue null and does nothing more.
						this._SiteMailingList.Entity = null;
						previousValue.SiteMailingListSubscriberToMailingLists.Remove(this);
					}
					this._SiteMailingList.Entity = value;
					if ((value != null))
					{
						value.SiteMailingListSubscriberToMailingLists.Add(this);
						// The key is copied from the parent; for example, moving the row from a
						// list with ID 5 to one with ID 7 removes it from the first list's
						// collection, adds it to the second's, and sets _MailingListID to 7.
						// Writing the field directly skips the foreign-key check in MailingListID
						// and raises no MailingListID change event.
						this._MailingListID = value.ID;
					}
					else
					{
						// Clearing the reference zeroes the key; together with DeleteOnNull the
						// row is then scheduled for deletion.
						this._MailingListID = default(int);
					}
					this.SendPropertyChanged("SiteMailingList");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SiteMailingListSubscriber_SiteMailingListSubscriberToMailingList", Storage="_SiteMailingListSubscriber", ThisKey="MailingListSubscriberID", OtherKey="ID", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public SiteMailingListSubscriber SiteMailingListSubscriber
		{
			get
			{
				return this._SiteMailingListSubscriber.Entity;
			}
			set
			{
				// Same sequence as SiteMailingList: detach from the old subscriber, attach to the
				// new one, then copy its ID into _MailingListSubscriberID or zero it on null.
				SiteMailingListSubscriber previousValue = this._SiteMailingListSubscriber.Entity;
				if (((previousValue != value) 
							|| (this._SiteMailingListSubscriber.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._SiteMailingListSubscriber.Entity = null;
						previousValue.SiteMailingListSubscriberToMailingLists.Remove(this);
					}
					this._SiteMailingListSubscriber.Entity = value;
					if ((value != null))
					{
						value.SiteMailingListSubscriberToMailingLists.Add(this);
						this._MailingListSubscriberID = value.ID;
					}
					else
					{
						this._MailingListSubscriberID = default(int);
					}
					this.SendPropertyChanged("SiteMailingListSubscriber");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no handler is attached; virtual so a subclass can add work before a
		/// value changes.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing notice, each call builds new arguments so listeners learn which
		/// property changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void Initialize()
		{
			// Both references are reset to empty, dropping any loaded entity, before deserialized
			// members are filled in.
			this._SiteMailingList = default(EntityRef<SiteMailingList>);
			this._SiteMailingListSubscriber = default(EntityRef<SiteMailingListSubscriber>);
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[System].Attribute")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.ComponentModel.DescriptionAttribute("[System].Attribute: Contains the attribute categories\r\nIndexes:\r\nPK_Attr"+
	  "ibute"+
	  " (ID)")]
	public class SystemAttribute : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Name;
		
		private bool _IsEnabled;
		
		private System.DateTime _CreatedDate;
		
		private EntitySet<StoreAttributeToItem> _StoreAttributeToItems;

		[global::System.Runtime.Serialization.OnSerializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnSerializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			// The flag set here is read by the StoreAttributeToItems getter until OnSerialized
			// clears it.
			this.serializing = true;
		}
		
		[global::System.Runtime.Serialization.OnSerializedAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnSerialized(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.serializing = false;
		}

		/// <summary>
		/// True only between OnSerializing and OnSerialized.
		/// </summary>
		private bool serializing;
		
		public SystemAttribute()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// An identity column with AutoSync.OnInsert: the database assigns the number and it is
		/// read back after insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.ComponentModel.DescriptionAttribute("[System].Attribute.ID: Identifier\r\nPK_Attribute (ID)")]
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="nvarchar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.ComponentModel.DescriptionAttribute("[System].Attribute.Name: The UI display text for the attribute")]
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
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEnabled", DbType="bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.ComponentModel.DescriptionAttribute("[System].Attribute.IsEnabled: If it is currently enabled or not")]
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
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
				}
			}
		}
		
		/// <summary>
		/// Like ModifiedDate in the link class, the database supplies this value and it is
		/// refreshed after every insert and update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[global::System.ComponentModel.DescriptionAttribute("[System].Attribute.CreatedDate")]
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
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
				}
			}
		}
		
		/// <summary>
		/// EmitDefaultValue=false works with the getter below: a null return leaves the member out
		/// of serialized output.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SystemAttribute_StoreAttributeToItem", Storage="_StoreAttributeToItems", ThisKey="ID", OtherKey="AttributeID")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, EmitDefaultValue=false)]
		public EntitySet<StoreAttributeToItem> StoreAttributeToItems
		{
			get
			{
				// While serializing, a set that was never loaded or assigned returns null so the
				// serializer skips it rather than enumerating it, which could start a deferred
				// database load; at all other times the set itself is returned.
				if ((serializing && (this._StoreAttributeToItems.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._StoreAttributeToItems;
			}
			set
			{
				// Assign replaces the set's contents in place instead of swapping the field, so
				// the attach and detach callbacks stay wired.
				this._StoreAttributeToItems.Assign(value);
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
		
		/// <summary>
		/// Called by the EntitySet when a child is added; it marks this row as changing and points
		/// the child's SystemAttribute back at this object.
		/// </summary>
		private void attach_StoreAttributeToItems(StoreAttributeToItem entity)
		{
			this.SendPropertyChanging();
			entity.SystemAttribute = this;
		}
		
		/// <summary>
		/// Called when a child is removed from the set; it clears the child's SystemAttribute
		/// reference.
		/// </summary>
		private void detach_StoreAttributeToItems(StoreAttributeToItem entity)
		{
			this.SendPropertyChanging();
			entity.SystemAttribute = null;
		}
		
		private void Initialize()
		{
			// The callbacks passed here keep the children's back references in step with the set's
			// contents.
			this._StoreAttributeToItems = new EntitySet<StoreAttributeToItem>(new Action<StoreAttributeToItem>(this.attach_StoreAttributeToItems), new Action<StoreAttributeToItem>(this.detach_StoreAttributeToItems));
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="Account.Locker")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.ComponentModel.DescriptionAttribute("Account.Locker: Contains the accounts locker information\r\nIndexes:\r\nPK_Locke"+
	  "r (ID); "+
	  "\r\n"+
	  "IX_Locker (AccountID)")]
	public class AccountLocker : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _ID;
		
		private long _AccountID;
		
		private bool _IsEnabled;
		
		private System.DateTime _CreatedDate;
		
		private EntitySet<AvatarItemToLocker> _AvatarItemToLockers;
		
		private EntityRef<SystemAccount> _SystemAccount;


		
		public AccountLocker()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Database-assigned bigint identity, read back after insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="bigint NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.ComponentModel.DescriptionAttribute("Account.Locker.ID: Identifier\r\nPK_Locker (ID)")]
		public long ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountID", DbType="bigint NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.ComponentModel.DescriptionAttribute("Account.Locker.AccountID: IX_Locker (AccountID)")]
		public long AccountID
		{
			get
			{
				return this._AccountID;
			}
			set
			{
				if ((this._AccountID != value))
				{
					// Once SystemAccount is loaded or assigned, AccountID must follow it, so a
					// direct edit throws.
					if (this._SystemAccount.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AccountID = value;
					this.SendPropertyChanged("AccountID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEnabled", DbType="bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.ComponentModel.DescriptionAttribute("Account.Locker.IsEnabled")]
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
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[global::System.ComponentModel.DescriptionAttribute("Account.Locker.CreatedDate")]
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
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AccountLocker_AvatarItemToLocker", Storage="_AvatarItemToLockers", ThisKey="ID", OtherKey="LockerID")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, EmitDefaultValue=false)]
		public EntitySet<AvatarItemToLocker> AvatarItemToLockers
		{
			get
			{
				// While serializing, an unloaded set returns null and is left out of the output
				// instead of being loaded.
				if ((serializing && (this._AvatarItemToLockers.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._AvatarItemToLockers;
			}
			set
			{
				this._AvatarItemToLockers.Assign(value);
			}
		}
		
		/// <summary>
		/// Unlike the link class, there is no DeleteOnNull here, so setting SystemAccount to null
		/// zeroes AccountID but does not schedule the locker for deletion.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SystemAccount_AccountLocker", Storage="_SystemAccount", ThisKey="AccountID", OtherKey="ID", IsForeignKey=true)]
		public SystemAccount SystemAccount
		{
			get
			{
				return this._SystemAccount.Entity;
			}
			set
			{
				SystemAccount previousValue = this._SystemAccount.Entity;
				// Also runs on first assignment, when the reference has never been loaded or
				// assigned.
				if (((previousValue != value) 
							|| (this._SystemAccount.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal from the old account's
						// AccountLockers, so a null assigned back from that side finds nothing to
						// change.
						this._SystemAccount.Entity = null;
						previousValue.AccountLockers.Remove(this);
					}
					this._SystemAccount.Entity = value;
					if ((value != null))
					{
						value.AccountLockers.Add(this);
						// For example, assigning an account with ID 42 adds this locker to its
						// AccountLockers and sets _AccountID to 42 without going through the
						// AccountID check.
						this._AccountID = value.ID;
					}
					else
					{
						this._AccountID = default(long);
					}
					this.SendPropertyChanged("SystemAccount");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		[global::System.Runtime.Serialization.OnSerializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnSerializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			// The AvatarItemToLockers getter reads this flag until OnSerialized clears it.
			this.serializing = true;
		}
		
		[global::System.Runtime.Serialization.OnSerializedAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnSerialized(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.serializing = false;
		}

		/// <summary>
		/// Set only between OnSerializing and OnSerialized; it stays false at all other times.
		/// </summary>
		private bool serializing;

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
		
		/// <summary>
		/// Invoked by the EntitySet when an avatar item link is added; it points that link's
		/// AccountLocker at this locker.
		/// </summary>
		private void attach_AvatarItemToLockers(AvatarItemToLocker entity)
		{
			this.SendPropertyChanging();
			entity.AccountLocker = this;
		}
		
		/// <summary>
		/// Invoked when a link is removed from the set; it clears that link's AccountLocker.
		/// </summary>
		private void detach_AvatarItemToLockers(AvatarItemToLocker entity)
		{
			this.SendPropertyChanging();
			entity.AccountLocker = null;
		}
		
		private void Initialize()
		{
			// The set is created with the attach and detach callbacks, and the account reference
			// is reset to empty; OnDeserializing runs this again because the constructor is
			// skipped.
			this._AvatarItemToLockers = new EntitySet<AvatarItemToLocker>(new Action<AvatarItemToLocker>(this.attach_AvatarItemToLockers), new Action<AvatarItemToLocker>(this.detach_AvatarItemToLockers));
			this._SystemAccount = default(EntityRef<SystemAccount>);
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
	}
}
#pragma warning restore 1591
