/*
 * Maps three Store tables for LINQ to SQL and data-contract serialization: item types with the
 * items under each, item type categories that hold only an ID, and association rows that link an
 * item to a system attribute by a two-column key. Each class raises change notifications around
 * every real change of a mapped member. The association row keeps its key columns and its two
 * entity references in step: setting a reference rewrites the key and moves the row between the
 * owners' collections, while a key can be set directly only before its reference is loaded or
 * assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace MiveVik.Data
{
	[DataContract]
	[Table(Name="Store.ItemType")]
	[Description("Store.ItemType: Contains the categories of items that we will provide, filtered via the ui by the Store.ItemTypeCategory\r\nIndexes:\r\nPK_GearType (ID)")]
	public class StoreItemType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every PropertyChanging call on item types; the empty name means the event does
		/// not say which member changes.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _ID;
		private EntitySet<StoreItem> _StoreItems;
		private bool serializing;
		public StoreItemType()
		{
			this.Initialize();
		}
		[DataMember(Order=1)]
		[Description("Store.ItemType.ID: Identifier\r\nPK_GearType (ID)")]
		[Column(Storage="_ID", DbType="int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				// Assigning the current ID again raises neither event. PropertyChanging goes
				// before the write and the named PropertyChanged after it.
				if((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		[DataMember(Order=2, EmitDefaultValue=false)]
		[Association(Name="StoreItemType_StoreItem", Storage="_StoreItems", ThisKey="ID", OtherKey="ItemTypeID")]
		public EntitySet<StoreItem> StoreItems
		{
			get
			{
				// During a write, an unloaded StoreItems reads as null, so the member is left out
				// and the set is not enumerated and loaded just to be serialized.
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
		private void attach_StoreItems(StoreItem entity)
		{
			this.SendPropertyChanging();
			// Runs whenever an item enters StoreItems; pointing the item's StoreItemType here
			// keeps both ends of the link in agreement.
			entity.StoreItemType = this;
		}
		private void detach_StoreItems(StoreItem entity)
		{
			this.SendPropertyChanging();
			// Runs on removal from StoreItems and clears the item's back reference, so it no
			// longer claims this type.
			entity.StoreItemType = null;
		}
		private void Initialize()
		{
			// Called from both the constructor and OnDeserializing, so the set exists with its
			// attach and detach callbacks however the object was created.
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
			// True only between OnSerializing and OnSerialized; the StoreItems getter reads it.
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
	[Table(Name="Store.ItemTypeCategory")]
	[Description("Store.ItemTypeCategory: Contains the categories that the item type will fall into.\r\n\r\nExample: Nutritional, Gear\r\nIndexes:\r\nPK_ItemTypeCategory (ID)")]
	public class StoreItemTypeCategory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _ID;
		public StoreItemTypeCategory()
		{
			this.Initialize();
		}
		[DataMember(Order=1)]
		[Description("Store.ItemTypeCategory.ID: Identifier\r\nPK_ItemTypeCategory (ID)")]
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
		/// Categories have no associations, so there is nothing to set up; the constructor and
		/// OnDeserializing still call this.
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
	[Table(Name="Store.AttributeToItem")]
	[Description("Store.AttributeToItem: This is the association table between an item and its attributes. A single item can have one to many attribute modifications.\r\nIndexes:\r\nPK_AttributeToGear (ItemID, AttributeID)")]
	public class StoreAttributeToItem : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// ItemID and AttributeID together form the primary key, so one item can carry many
		/// attribute rows but each attribute once.
		/// </summary>
		private long _ItemID;
		private int _AttributeID;
		private EntityRef<StoreItem> _StoreItem;
		private EntityRef<SystemAttribute> _SystemAttribute;
		public StoreAttributeToItem()
		{
			this.Initialize();
		}
		[DataMember(Order=1)]
		[Description("Store.AttributeToItem.ItemID: Associated ItemID\r\nPK_AttributeToGear (ItemID, AttributeID)")]
		[Column(Storage="_ItemID", DbType="bigint NOT NULL", IsPrimaryKey=true)]
		public long ItemID
		{
			get
			{
				return this._ItemID;
			}
			set
			{
				if((this._ItemID != value))
				{
					// Once StoreItem is loaded or assigned, the key follows that reference, and a
					// direct change would split them apart; change StoreItem instead. Setting the
					// same ID again does not throw.
					if(this._StoreItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ItemID = value;
					this.SendPropertyChanged("ItemID");
				}
			}
		}
		[DataMember(Order=2)]
		[Description("Store.AttributeToItem.AttributeID: Associated AttributeID\r\nPK_AttributeToGear (ItemID, AttributeID)")]
		[Column(Storage="_AttributeID", DbType="int NOT NULL", IsPrimaryKey=true)]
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
					if(this._SystemAttribute.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AttributeID = value;
					this.SendPropertyChanged("AttributeID");
				}
			}
		}
		[Association(Name="StoreItem_StoreAttributeToItem", Storage="_StoreItem", ThisKey="ItemID", OtherKey="ID", IsForeignKey=true)]
		public StoreItem StoreItem
		{
			get
			{
				return this._StoreItem.Entity;
			}
			set
			{
				StoreItem previousValue = this._StoreItem.Entity;
				// The second test lets a first assignment through even when it equals the current
				// Entity, for example null on a fresh row, so the reference becomes assigned and
				// ItemID is set to match.
				if(((previousValue != value) || (this._StoreItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if((previousValue != null))
					{
						// Entity is cleared before Remove, so if removal calls back into this
						// setter with null, the guard finds no change and returns.
						this._StoreItem.Entity = null;
						previousValue.StoreAttributeToItems.Remove(this);
					}
					// Entity is set before Add, so a call back into this setter from the item's
					// side sees the same value and stops at the guard.
					this._StoreItem.Entity = value;
					if((value != null))
					{
						value.StoreAttributeToItems.Add(this);
						// The key is copied from the item: assigning an item whose ID is 7 sets
						// ItemID to 7 without raising an ItemID change event.
						this._ItemID = value.ID;
					}
					else
					{
						// Clearing the reference zeroes the key: ItemID becomes 0.
						this._ItemID = default(long);
					}
					this.SendPropertyChanged("StoreItem");
				}
			}
		}
		[Association(Name="SystemAttribute_StoreAttributeToItem", Storage="_SystemAttribute", ThisKey="AttributeID", OtherKey="ID", IsForeignKey=true)]
		public SystemAttribute SystemAttribute
		{
			get
			{
				return this._SystemAttribute.Entity;
			}
			set
			{
				SystemAttribute previousValue = this._SystemAttribute.Entity;
				// Same rules as StoreItem: passes on a different attribute or a reference never
				// loaded or assigned.
				if(((previousValue != value) || (this._SystemAttribute.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if((previousValue != null))
					{
						this._SystemAttribute.Entity = null;
						previousValue.StoreAttributeToItems.Remove(this);
					}
					this._SystemAttribute.Entity = value;
					if((value != null))
					{
						value.StoreAttributeToItems.Add(this);
						// AttributeID takes the attribute's ID here, so AttributeID and
						// SystemAttribute stay in step; null below sets it to 0.
						this._AttributeID = value.ID;
					}
					else
					{
						this._AttributeID = default(int);
					}
					this.SendPropertyChanged("SystemAttribute");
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
			// Both references start unloaded and unassigned, which lets ItemID and AttributeID be
			// set directly until a reference is used.
			this._StoreItem = default(EntityRef<StoreItem>);
			this._SystemAttribute = default(EntityRef<SystemAttribute>);
		}
		[OnDeserializing()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}
}
