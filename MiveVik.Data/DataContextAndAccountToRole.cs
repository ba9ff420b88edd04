/*
 * Maps the MiveVik SQL Server database onto LINQ to SQL: the context exposes one Table<T> per
 * mapped table and three wrappers that call database routines. SystemAccountToRole is the entity
 * for the account-to-role link table. It keeps its two key columns in step with its two entity
 * references and raises change events around each property write, which lets the context's change
 * tracker record original values. Once a reference is loaded or assigned, its key setter refuses
 * direct changes, so a link must be moved through the association properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using System.Runtime.Serialization;

namespace MiveVik.Data
{
	[Database(Name="MiveVik")]
	public class MiveVikDataContext : DataContext
	{
		#pragma warning disable 1591

		/// <summary>
		/// Static, so every context built without an explicit MappingSource shares the same
		/// attribute-based mapping read from the entity classes.
		/// </summary>
		private static MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// Needs a "MiveVik" entry under connectionStrings in the config file; without it the
		/// indexer returns null and reading ConnectionString throws a NullReferenceException.
		/// </summary>
		public MiveVikDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["MiveVik"].ConnectionString, mappingSource)
		{
		}
		
		/// <summary>
		/// Takes a connection string and pairs it with the shared attribute mapping.
		/// </summary>
		public MiveVikDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// Uses the given connection object instead of building one from a string, still with the
		/// shared attribute mapping.
		/// </summary>
		public MiveVikDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// The parameter named mappingSource hides the static field here, so this overload and the
		/// next use the caller's mapping, not the attribute one.
		/// </summary>
		public MiveVikDataContext(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public MiveVikDataContext(System.Data.IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// Description attributes only carry table notes and index names for tooling; LINQ to SQL
		/// reads the Table and Column attributes on the entity classes for mapping.
		/// </summary>
		[Description("[System].AccountToRole: Indexes:\r\nPK_UserToRole (AccountID, RoleID)")]
		public System.Data.Linq.Table<SystemAccountToRole> SystemAccountToRoles
		{
			get
			{
				// Returns the context's table for the entity type; a query built on it runs only
				// when its result is enumerated.
				return this.GetTable<SystemAccountToRole>();
			}
		}

		[Description("[System].Account: Contains the core account information. It is the basis of the user acount information.\r\nIndexes:\r\nPK_Account (ID); \r\nIX_Account (DeviceIdentifier)")]
		public System.Data.Linq.Table<SystemAccount> SystemAccounts
		{
			get
			{
				return this.GetTable<SystemAccount>();
			}
		}

		[Description("Site.Gender: Contains the gender information\r\nIndexes:\r\nPK_Gender (ID)")]
		public System.Data.Linq.Table<SiteGender> SiteGenders
		{
			get
			{
				return this.GetTable<SiteGender>();
			}
		}

		/// <summary>
		/// The link's key is the pair (LockerID, ItemID), so one item appears at most once per
		/// locker.
		/// </summary>
		[Description("Avatar.ItemToLocker: This is the association table between the items that we have ava" +
			"ilable and the items that someone has purchased and has in their item contain" +
			"s (refridgerator or locker, currently).\r\nIndexes:\r\nPK_GearToLocker (LockerID, I" +
			"temID)")]
		public System.Data.Linq.Table<AvatarItemToLocker> AvatarItemToLockers
		{
			get
			{
				return this.GetTable<AvatarItemToLocker>();
			}
		}

		[Description("[System].LogType: Contains the system log types\r\nIndexes:\r\nPK_LogType (ID)")]
		public System.Data.Linq.Table<SystemLogType> SystemLogTypes
		{
			get
			{
				return this.GetTable<SystemLogType>();
			}
		}

		[Description("[System].[Log]: Contains the system log information. We will store the majority of " +
			"all of the financial, outage, system, etc messages in thsi table. It will be u" +
			"sed for diagnostic purposes as well as notifying a client of an issues / purch" +
			"ase, etc.\r\nIndexes:\r\nPK_Log (ID)")]
		public System.Data.Linq.Table<SystemLog> SystemLogs
		{
			get
			{
				return this.GetTable<SystemLog>();
			}
		}

		[Description("Store.Item: Contains all of the items that we have available, enabled or not.\r\nInd" +
			"exes:\r\nPK_Gear (ID); \r\n[Heap Table] ()")]
		public System.Data.Linq.Table<StoreItem> StoreItems
		{
			get
			{
				return this.GetTable<StoreItem>();
			}
		}

		[Description("Account.Email: Contains the email addresses that are accosiated with the accounts. \r\n" +
			"\r\nWe have the ability to do 1 to many, but the initial interface will store it" +
			" as a 1:1 relationship.\r\nIndexes:\r\nPK_Email (ID)")]
		public System.Data.Linq.Table<AccountEmail> AccountEmails
		{
			get
			{
				return this.GetTable<AccountEmail>();
			}
		}

		[Description("Avatar.PantStyle: Contains the pant style informtion\r\nIndexes:\r\nPK_PantStyle (ID" +
			")")]
		public System.Data.Linq.Table<AvatarPantStyle> AvatarPantStyles
		{
			get
			{
				return this.GetTable<AvatarPantStyle>();
			}
		}

		[Description("Account.Avatar: Contains the avatar information\r\nIndexes:\r\nPK_Avatar (ID)")]
		public System.Data.Linq.Table<AccountAvatar> AccountAvatars
		{
			get
			{
				return this.GetTable<AccountAvatar>();
			}
		}

		[Description("Store.ItemType: Contains the categories of items that we will provide, filtered via" +
			" the ui by the Store.ItemTypeCategory\r\nIndexes:\r\nPK_GearType (ID)")]
		public System.Data.Linq.Table<StoreItemType> StoreItemTypes
		{
			get
			{
				return this.GetTable<StoreItemType>();
			}
		}

		[Description("Store.ItemTypeCategory: Contains the categories that the item type will fall into." +
			"\r\n\r\nExample: Nutritional, Gear\r\nIndexes:\r\nPK_ItemTypeCategory (ID)")]
		public System.Data.Linq.Table<StoreItemTypeCategory> StoreItemTypeCategories
		{
			get
			{
				return this.GetTable<StoreItemTypeCategory>();
			}
		}

		/// <summary>
		/// Keyed by three columns, so the same locker item can be linked to several avatars, one
		/// row each.
		/// </summary>
		[Description("Avatar.Gear: Indexes:\r\nPK_Gear_2 (LockerID, ItemID, AvatarID); \r\nIX_Gear (Ava" +
			"tarID)")]
		public System.Data.Linq.Table<AvatarGear> AvatarGears
		{
			get
			{
				return this.GetTable<AvatarGear>();
			}
		}

		[Description("Avatar.ChestStyle: Contains the chest gear information\r\nIndexes:\r\nPK_ChestStyle " +
			"(ID)")]
		public System.Data.Linq.Table<AvatarChestStyle> AvatarChestStyles
		{
			get
			{
				return this.GetTable<AvatarChestStyle>();
			}
		}

		[Description("Avatar.FacialStructure: Contains the facial structure information\r\nIndexes:\r\nPK_" +
			"FacialStructure (ID)")]
		public System.Data.Linq.Table<AvatarFacialStructure> AvatarFacialStructures
		{
			get
			{
				return this.GetTable<AvatarFacialStructure>();
			}
		}

		[Description("Site.MailingList: Contains the list of available mailing lists that we have\r\nIndexe" +
			"s:\r\nPK_MailingList (ID)")]
		public System.Data.Linq.Table<SiteMailingList> SiteMailingLists
		{
			get
			{
				return this.GetTable<SiteMailingList>();
			}
		}

		[Description("Site.MailingListSubscriber: Contains a subscriver to a mailing list\r\nIndexes:\r\nPK_" +
			"MailingListSubscriber (ID); \r\nIX_MailingListSubscriber (EmailAddress)")]
		public System.Data.Linq.Table<SiteMailingListSubscriber> SiteMailingListSubscribers
		{
			get
			{
				return this.GetTable<SiteMailingListSubscriber>();
			}
		}

		[Description("Avatar.HairStyle: Contains the hair style information\r\nIndexes:\r\nPK_HairStyle (I" +
			"D)")]
		public System.Data.Linq.Table<AvatarHairStyle> AvatarHairStyles
		{
			get
			{
				return this.GetTable<AvatarHairStyle>();
			}
		}

		[Description("Site.MailingListSubscriberToMailingList: Links the MailingListSubscriber to the Ma" +
			"ilingList \r\nIndexes:\r\nPK_SubscriberToMailingList (MailingListID, MailingListS" +
			"ubscriberID)")]
		public System.Data.Linq.Table<SiteMailingListSubscriberToMailingList> SiteMailingListSubscriberToMailingLists
		{
			get
			{
				return this.GetTable<SiteMailingListSubscriberToMailingList>();
			}
		}

		[Description("[System].Attribute: Contains the attribute categories\r\nIndexes:\r\nPK_Attribute (I" +
			"D)")]
		public System.Data.Linq.Table<SystemAttribute> SystemAttributes
		{
			get
			{
				return this.GetTable<SystemAttribute>();
			}
		}

		[Description("Account.Locker: Contains the accounts locker information\r\nIndexes:\r\nPK_Locker (I" +
			"D); \r\nIX_Locker (AccountID)")]
		public System.Data.Linq.Table<AccountLocker> AccountLockers
		{
			get
			{
				return this.GetTable<AccountLocker>();
			}
		}

		[Description("Store.AttributeToItem: This is the association table between an item and its attrib" +
			"utes. A single item can have one to many attribute modifications.\r\nIndexes:\r\nP" +
			"K_AttributeToGear (ItemID, AttributeID)")]
		public System.Data.Linq.Table<StoreAttributeToItem> StoreAttributeToItems
		{
			get
			{
				return this.GetTable<StoreAttributeToItem>();
			}
		}

		[Description("[System].[Role]: Indexes:\r\nPK_Role (ID)")]
		public System.Data.Linq.Table<SystemRole> SystemRoles
		{
			get
			{
				return this.GetTable<SystemRole>();
			}
		}

		[Description("[System].NameType: Indexes:\r\nPK_NameType (ID)")]
		public System.Data.Linq.Table<SystemNameType> SystemNameTypes
		{
			get
			{
				return this.GetTable<SystemNameType>();
			}
		}

		[Description("[System].NameBank: Indexes:\r\nPK_NameBank (ID)")]
		public System.Data.Linq.Table<SystemNameBank> SystemNameBanks
		{
			get
			{
				return this.GetTable<SystemNameBank>();
			}
		}

		[Description("[System].Rank: Contains the ranks that are available to be achieved\r\nIndexes:\r\nPK" +
			"_Rank (ID)")]
		public System.Data.Linq.Table<SystemRank> SystemRanks
		{
			get
			{
				return this.GetTable<SystemRank>();
			}
		}
		
		/// <summary>
		/// Calls the stored procedure [System].GenerateRandomCharacterNames, passing Gender as
		/// varchar(6) and Count as int in declared order; the returned result can be enumerated
		/// only once.
		/// </summary>
		[Function(Name="[System].GenerateRandomCharacterNames")]
		public ISingleResult<GenerateRandomCharacterNamesResult> GenerateRandomCharacterNames([Parameter(DbType="varchar(6)")] string Gender, [Parameter(DbType="int")] System.Nullable<int> Count)
		{
			// GetCurrentMethod must run inside this method, because ExecuteMethodCall reads the
			// Function and Parameter attributes from the MethodInfo it is given; moving it into a
			// helper would point at the wrong method.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), Gender, Count);
			return ((ISingleResult<GenerateRandomCharacterNamesResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// IsComposable marks a scalar function that can appear inside LINQ queries and be
		/// translated into SQL; called directly it runs on its own, and a NULL result comes back as
		/// a null int?.
		/// </summary>
		[Function(Name="dbo.GetCurrentRank", IsComposable=true)]
		public System.Nullable<int> GetCurrentRank([Parameter(DbType="int")] System.Nullable<int> Experience)
		{
			return ((System.Nullable<int>)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), Experience).ReturnValue));
		}
		
		/// <summary>
		/// Calls the Avatar.ListAvatarAttributes procedure; the avatar ID goes as bigint and the
		/// two flags as bit, passed through unchanged.
		/// </summary>
		[Function(Name="Avatar.ListAvatarAttributes")]
		public ISingleResult<ListAvatarAttributesResult> ListAvatarAttributes([Parameter(DbType="bigint")] System.Nullable<long> AvatarID, [Parameter(DbType="bit")] System.Nullable<bool> IncludeBaseAttributes, [Parameter(DbType="bit")] System.Nullable<bool> IncludeGearAttributes)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), AvatarID, IncludeBaseAttributes, IncludeGearAttributes);
			return ((ISingleResult<ListAvatarAttributesResult>)(result.ReturnValue));
		}
	}

	#pragma warning restore 1591
}

namespace MiveVik.Data
{
	/// <summary>
	/// One row of [System].AccountToRole, identified by the composite key (AccountID, RoleID);
	/// DataContract attributes let it be serialized with its column values.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[System].AccountToRole")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.ComponentModel.DescriptionAttribute("[System].AccountToRole: Indexes:\r\nPK_UserToRole (AccountID, RoleID)")]
	public class SystemAccountToRole : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging event,
		/// so no allocation is made per change, but subscribers cannot tell which property is about
		/// to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _AccountID;
		
		private int _RoleID;
		
		private System.DateTime _CreatedDate;
		
		/// <summary>
		/// Holds the related account; while HasLoadedOrAssignedValue is false, the AccountID setter
		/// may still change the key directly.
		/// </summary>
		private EntityRef<SystemAccount> _SystemAccount;
		
		private EntityRef<SystemRole> _SystemRoleByRoleID;
		
		/// <summary>
		/// The same setup runs in OnDeserializing, because deserialization does not call this
		/// constructor.
		/// </summary>
		public SystemAccountToRole()
		{
			this.Initialize();
		}

		/// <summary>
		/// DataMember orders 1 to 3 fix the serialized member order; the two associations carry no
		/// DataMember, so a serialized row holds only the keys and the date.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountID", DbType="bigint NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.ComponentModel.DescriptionAttribute("[System].AccountToRole.AccountID: PK_UserToRole (AccountID, RoleID)")]
		public long AccountID
		{
			get
			{
				return this._AccountID;
			}
			set
			{
				// Assigning an equal value does nothing: no events and no exception.
				if ((this._AccountID != value))
				{
					// Once the account reference is loaded or set, changing the key alone would
					// make key and reference disagree, so it throws
					// ForeignKeyReferenceAlreadyHasValueException; assign SystemAccount instead,
					// which updates the key itself.
					if (this._SystemAccount.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// Changing is raised before the write so the tracker can take its snapshot of
					// the old value; Changed follows it.
					this.SendPropertyChanging();
					this._AccountID = value;
					this.SendPropertyChanged("AccountID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleID", DbType="int NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.ComponentModel.DescriptionAttribute("[System].AccountToRole.RoleID: PK_UserToRole (AccountID, RoleID)")]
		public int RoleID
		{
			get
			{
				return this._RoleID;
			}
			set
			{
				if ((this._RoleID != value))
				{
					// Same guard as AccountID, tied to the role reference.
					if (this._SystemRoleByRoleID.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RoleID = value;
					this.SendPropertyChanged("RoleID");
				}
			}
		}
		
		/// <summary>
		/// The database generates this value, and AutoSync.Always reads it back after each insert
		/// and update, replacing whatever was set through this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.ComponentModel.DescriptionAttribute("[System].AccountToRole.CreatedDate")]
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
		/// IsForeignKey marks this side as the holder of the key, with AccountID matched against
		/// the account's ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SystemAccount_SystemAccountToRole", Storage="_SystemAccount", ThisKey="AccountID", OtherKey="ID", IsForeignKey=true)]
		public SystemAccount SystemAccount
		{
			get
			{
				return this._SystemAccount.Entity;
			}
			set
			{
				SystemAccount previousValue = this._SystemAccount.Entity;
				// Runs when the entity differs or the reference was never loaded or assigned; so
				// on a new row with AccountID 5, assigning null still proceeds and resets
				// AccountID to 0.
				if (((previousValue != value) 
							|| (this._SystemAccount.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Detaches from the old account on both sides: the reference is cleared
						// first, then this row is removed from that account's collection.
						this._SystemAccount.Entity = null;
						previousValue.SystemAccountToRoles.Remove(this);
					}
					this._SystemAccount.Entity = value;
					if ((value != null))
					{
						// Adds this row to the new account's collection so both sides of the
						// association agree.
						value.SystemAccountToRoles.Add(this);
						// Writes the field directly, skipping the AccountID setter, which would
						// throw now that the reference is assigned; no separate AccountID change
						// event is raised.
						this._AccountID = value.ID;
					}
					else
					{
						// With no account, the key falls back to 0.
						this._AccountID = default(long);
					}
					this.SendPropertyChanged("SystemAccount");
				}
			}
		}
		
		/// <summary>
		/// Same pattern as SystemAccount, linked through the role's SystemAccountToRolesByRoleID
		/// collection and the RoleID key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SystemRole_SystemAccountToRole", Storage="_SystemRoleByRoleID", ThisKey="RoleID", OtherKey="ID", IsForeignKey=true)]
		public SystemRole SystemRoleByRoleID
		{
			get
			{
				return this._SystemRoleByRoleID.Entity;
			}
			set
			{
				SystemRole previousValue = this._SystemRoleByRoleID.Entity;
				if (((previousValue != value) 
							|| (this._SystemRoleByRoleID.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._SystemRoleByRoleID.Entity = null;
						previousValue.SystemAccountToRolesByRoleID.Remove(this);
					}
					this._SystemRoleByRoleID.Entity = value;
					if ((value != null))
					{
						value.SystemAccountToRolesByRoleID.Add(this);
						// Bypasses the RoleID setter for the same reason as the account key.
						this._RoleID = value.ID;
					}
					else
					{
						// With no role, the key falls back to 0.
						this._RoleID = default(int);
					}
					this.SendPropertyChanged("SystemRoleByRoleID");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// Without a subscriber nothing is raised; the shared empty-name args are passed for
			// every property.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Allocates args per call with the name given; for an association change the name
				// is the association property, not the key column.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Resets both references to their default state: no entity, not loaded or assigned.
		/// </summary>
		private void Initialize()
		{
			this._SystemAccount = default(EntityRef<SystemAccount>);
			this._SystemRoleByRoleID = default(EntityRef<SystemRole>);
		}
		
		/// <summary>
		/// The serializer skips constructors, so this restores the references to their default
		/// state before the members are filled in.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}
}
