/*
 * Maps three database tables, mailing lists, their subscribers and avatar hair styles, to LINQ to
 * SQL entity classes that can also pass through a DataContractSerializer. Each class keeps column
 * values in private fields and raises PropertyChanging before and PropertyChanged after a real
 * change, so a DataContext can track edits. Each class holds a one-to-many child collection in an
 * EntitySet, whose attach and detach callbacks keep the child's back-reference in step. A
 * serializing flag, set and cleared by the serialization callbacks, makes an unloaded child
 * collection read as null. OnDeserializing rebuilds the EntitySet because the deserializer does
 * not run constructors.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MiveVik.Data {
	/// <summary>
	/// One row per mailing list. Subscribers are linked to lists through
	/// SiteMailingListSubscriberToMailingList rows, not stored here.
	/// </summary>
	[Table(Name="Site.MailingList")]
	[DataContract()]
	[global::System.ComponentModel.Description(@"Site.MailingList: Contains the list of available mailing lists that we have
Indexes:
PK_MailingList (ID)")]
	public class SiteMailingList : INotifyPropertyChanging, INotifyPropertyChanged {
		/// <summary>
		/// One shared instance with an empty property name serves every setter, because the
		/// changing event here never says which property changed, so no allocation is needed per
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Name;
		
		private bool _IsEnabled;
		
		private System.DateTime _CreatedData;
		
		/// <summary>
		/// Created once by Initialize and never swapped afterwards; the public setter only refills
		/// it.
		/// </summary>
		private EntitySet<SiteMailingListSubscriberToMailingList> _SiteMailingListSubscriberToMailingLists;

        /// <summary>
        /// True only between OnSerializing and OnSerialized; it changes what the child collection
        /// getter returns.
        /// </summary>
        private bool serializing = false;

		/// <summary>
		/// Initialize must run before anything touches the child collection, or the getter and
		/// setter would dereference a null field.
		/// </summary>
		public SiteMailingList() {
			this.Initialize();
		}
		
		/// <summary>
		/// Identity column: a new object keeps ID 0 until SubmitChanges inserts the row, then
		/// AutoSync.OnInsert reads the database value back into _ID.
		/// </summary>
		[Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[DataMember(Order=1)]
		[global::System.ComponentModel.Description(@"Site.MailingList.ID: PK_MailingList (ID)")]
		public int ID {
			get {
				return this._ID;
			}
			set {
				// Assigning the value it already holds raises no events, so the DataContext does
				// not record a change.
				if ((this._ID != value)) {
					// Changing must fire before the field is written so a tracking DataContext can
					// capture the original value first.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL with CanBeNull=false, up to 100 characters.
		/// </summary>
		[Column(Storage="_Name", DbType="nvarchar(100) NOT NULL", CanBeNull=false)]
		[DataMember(Order=2)]
		[global::System.ComponentModel.Description(@"Site.MailingList.Name")]
		public string Name {
			get {
				return this._Name;
			}
			set {
				if ((this._Name != value)) {
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[Column(Storage="_IsEnabled", DbType="bit NOT NULL")]
		[DataMember(Order=3)]
		[global::System.ComponentModel.Description(@"Site.MailingList.IsEnabled")]
		public bool IsEnabled {
			get {
				return this._IsEnabled;
			}
			set {
				if ((this._IsEnabled != value)) {
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
				}
			}
		}
		
		/// <summary>
		/// IsDbGenerated means the database supplies this value, and AutoSync.Always reads it back
		/// after each insert and update, so a value set in code is replaced after a submit.
		/// </summary>
		[Column(Storage="_CreatedData", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[DataMember(Order=4)]
		[global::System.ComponentModel.Description(@"Site.MailingList.CreatedData")]
		public System.DateTime CreatedData {
			get {
				return this._CreatedData;
			}
			set {
				if ((this._CreatedData != value)) {
					this.SendPropertyChanging();
					this._CreatedData = value;
					this.SendPropertyChanged("CreatedData");
				}
			}
		}
		
		/// <summary>
		/// Holds the link rows whose MailingListID equals this list's ID.
		/// </summary>
		[Association(Name="SiteMailingList_SiteMailingListSubscriberToMailingList", Storage="_SiteMailingListSubscriberToMailingLists", ThisKey="ID", OtherKey="MailingListID")]
		[DataMember(Order=5,EmitDefaultValue=false)]
		public EntitySet<SiteMailingListSubscriberToMailingList> SiteMailingListSubscriberToMailingLists {
			get {
                // While serializing, a set that was never loaded or assigned reads as null, so the
                // serializer does not trigger a deferred database load. With
                // EmitDefaultValue=false the member is then left out of the output. Outside
                // serialization the set itself is returned.
                if (serializing && !this._SiteMailingListSubscriberToMailingLists.HasLoadedOrAssignedValues)
                    return null;
                return this._SiteMailingListSubscriberToMailingLists;
			}
			set {
                // Assign refills the existing set instead of replacing it, so the attach and
                // detach callbacks stay wired and fire for the items added or removed.
                this._SiteMailingListSubscriberToMailingLists.Assign(value);
            }
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Passes the shared empty-name arguments; listeners learn only that this object is about
		/// to change.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this one carries the property name and allocates new
		/// arguments per call.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// EntitySet calls this when an item is added. This object is flagged as changing, then the
		/// child's back-reference is pointed here so both sides of the association agree.
		/// </summary>
		private void attach_SiteMailingListSubscriberToMailingLists(SiteMailingListSubscriberToMailingList entity) {
			this.SendPropertyChanging();
			entity.SiteMailingList = this;
		}
		
		/// <summary>
		/// EntitySet calls this when an item is removed; clearing the back-reference leaves the
		/// child unattached to any list.
		/// </summary>
		private void detach_SiteMailingListSubscriberToMailingLists(SiteMailingListSubscriberToMailingList entity) {
			this.SendPropertyChanging();
			entity.SiteMailingList = null;
		}

		/// <summary>
		/// The two callbacks bind this instance's attach and detach methods, so every set built
		/// here updates children for this object only.
		/// </summary>
		private void Initialize() {
			this._SiteMailingListSubscriberToMailingLists = new EntitySet<SiteMailingListSubscriberToMailingList>(new Action<SiteMailingListSubscriberToMailingList>(this.attach_SiteMailingListSubscriberToMailingLists), new Action<SiteMailingListSubscriberToMailingList>(this.detach_SiteMailingListSubscriberToMailingLists));
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnDeserializing]
		public void OnDeserializing(StreamingContext context) {
			// DataContractSerializer builds the object without calling the constructor, so the set
			// is created here before the setter's Assign can run on incoming data.
			this.Initialize();
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnSerializing]
		public void OnSerializing(StreamingContext context) {
			// Turns on the null-for-unloaded rule in the collection getter for the duration of
			// this object's serialization.
			serializing = true;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnSerialized]
		public void OnSerialized(StreamingContext context) {
			// Restores normal getter behaviour once the object has been written.
			serializing = false;
		}
	}
	
	/// <summary>
	/// One row per subscriber, looked up by EmailAddress through its own index.
	/// </summary>
	[Table(Name="Site.MailingListSubscriber")]
	[DataContract()]
	[global::System.ComponentModel.Description(@"Site.MailingListSubscriber: Contains a subscriver to a mailing list
Indexes:
PK_MailingListSubscriber (ID); 
IX_MailingListSubscriber (EmailAddress)")]
	public class SiteMailingListSubscriber : INotifyPropertyChanging, INotifyPropertyChanged {
		/// <summary>
		/// Same shared empty-name arguments as in the mailing list class, reused by every setter of
		/// this class.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _EmailAddress;
		
		private string _FirstName;
		
		private string _LastName;
		
		private bool _IsEnabled;
		
		private System.DateTime _CreatedDate;
		
		/// <summary>
		/// Link rows for this subscriber; a subscriber can belong to several lists and a list can
		/// have several subscribers.
		/// </summary>
		private EntitySet<SiteMailingListSubscriberToMailingList> _SiteMailingListSubscriberToMailingLists;

        private bool serializing = false;

		public SiteMailingListSubscriber() {
			this.Initialize();
		}
		
		/// <summary>
		/// AutoSync.OnInsert writes the database-assigned identity into _ID after the insert, so
		/// the ID is 0 until then.
		/// </summary>
		[Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[DataMember(Order=1)]
		[global::System.ComponentModel.Description(@"Site.MailingListSubscriber.ID: PK_MailingListSubscriber (ID)")]
		public int ID {
			get {
				return this._ID;
			}
			set {
				if ((this._ID != value)) {
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Required, up to 200 Unicode characters, and indexed by IX_MailingListSubscriber.
		/// </summary>
		[Column(Storage="_EmailAddress", DbType="nvarchar(200) NOT NULL", CanBeNull=false)]
		[DataMember(Order=2)]
		[global::System.ComponentModel.Description(@"Site.MailingListSubscriber.EmailAddress: IX_MailingListSubscriber (EmailAddress)")]
		public string EmailAddress {
			get {
				return this._EmailAddress;
			}
			set {
				if ((this._EmailAddress != value)) {
					this.SendPropertyChanging();
					this._EmailAddress = value;
					this.SendPropertyChanged("EmailAddress");
				}
			}
		}
		
		/// <summary>
		/// No NOT NULL in the column type, so null is allowed; varchar rather than nvarchar, up to
		/// 50 characters.
		/// </summary>
		[Column(Storage="_FirstName", DbType="varchar(50)")]
		[DataMember(Order=3)]
		[global::System.ComponentModel.Description(@"Site.MailingListSubscriber.FirstName")]
		public string FirstName {
			get {
				return this._FirstName;
			}
			set {
				if ((this._FirstName != value)) {
					this.SendPropertyChanging();
					this._FirstName = value;
					this.SendPropertyChanged("FirstName");
				}
			}
		}
		
		/// <summary>
		/// Nullable varchar(50), mapped the same way as FirstName.
		/// </summary>
		[Column(Storage="_LastName", DbType="varchar(50)")]
		[DataMember(Order=4)]
		[global::System.ComponentModel.Description(@"Site.MailingListSubscriber.LastName")]
		public string LastName {
			get {
				return this._LastName;
			}
			set {
				if ((this._LastName != value)) {
					this.SendPropertyChanging();
					this._LastName = value;
					this.SendPropertyChanged("LastName");
				}
			}
		}
		
		[Column(Storage="_IsEnabled", DbType="bit NOT NULL")]
		[DataMember(Order=5)]
		[global::System.ComponentModel.Description(@"Site.MailingListSubscriber.IsEnabled")]
		public bool IsEnabled {
			get {
				return this._IsEnabled;
			}
			set {
				if ((this._IsEnabled != value)) {
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
				}
			}
		}
		
		/// <summary>
		/// Database-generated and re-read after every insert or update, so the database value wins
		/// over anything set in code.
		/// </summary>
		[Column(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[DataMember(Order=6)]
		[global::System.ComponentModel.Description(@"Site.MailingListSubscriber.CreatedDate")]
		public System.DateTime CreatedDate {
			get {
				return this._CreatedDate;
			}
			set {
				if ((this._CreatedDate != value)) {
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
				}
			}
		}
		
		/// <summary>
		/// Matches link rows on MailingListSubscriberID, the other key of the link table from the
		/// one used by SiteMailingList.
		/// </summary>
		[Association(Name="SiteMailingListSubscriber_SiteMailingListSubscriberToMailingList", Storage="_SiteMailingListSubscriberToMailingLists", ThisKey="ID", OtherKey="MailingListSubscriberID")]
		[DataMember(Order=7,EmitDefaultValue=false)]
		public EntitySet<SiteMailingListSubscriberToMailingList> SiteMailingListSubscriberToMailingLists {
			get {
                // Returns null for an unloaded set only while serializing, so writing a subscriber
                // does not pull in its list links.
                if (serializing && !this._SiteMailingListSubscriberToMailingLists.HasLoadedOrAssignedValues)
                    return null;
                return this._SiteMailingListSubscriberToMailingLists;
			}
			set {
                // Contents are copied into the existing EntitySet, keeping the callbacks that set
                // each link row's SiteMailingListSubscriber.
                this._SiteMailingListSubscriberToMailingLists.Assign(value);
            }
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(string propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_SiteMailingListSubscriberToMailingLists(SiteMailingListSubscriberToMailingList entity) {
			this.SendPropertyChanging();
			// Keeps the link row's SiteMailingListSubscriber reference pointing at the subscriber
			// whose set now holds it.
			entity.SiteMailingListSubscriber = this;
		}
		
		private void detach_SiteMailingListSubscriberToMailingLists(SiteMailingListSubscriberToMailingList entity) {
			this.SendPropertyChanging();
			// Runs when the link row leaves the set; the row is left with no subscriber reference.
			entity.SiteMailingListSubscriber = null;
		}

		private void Initialize() {
			this._SiteMailingListSubscriberToMailingLists = new EntitySet<SiteMailingListSubscriberToMailingList>(new Action<SiteMailingListSubscriberToMailingList>(this.attach_SiteMailingListSubscriberToMailingLists), new Action<SiteMailingListSubscriberToMailingList>(this.detach_SiteMailingListSubscriberToMailingLists));
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnDeserializing]
		public void OnDeserializing(StreamingContext context) {
			// Needed because the deserializer skips the constructor; without it the collection
			// setter would fail on a null set.
			this.Initialize();
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnSerializing]
		public void OnSerializing(StreamingContext context) {
			// The flag is per instance, so only this subscriber's getter switches to the
			// null-for-unloaded rule.
			serializing = true;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnSerialized]
		public void OnSerialized(StreamingContext context) {
			serializing = false;
		}
	}

	/// <summary>
	/// One row per hair style that an avatar can use; avatars refer to it through their
	/// HairStyleID.
	/// </summary>
	[global::System.ComponentModel.Description(@"Avatar.HairStyle: Contains the hair style information
Indexes:
PK_HairStyle (ID)")]
	[DataContract()]
	[Table(Name="Avatar.HairStyle")]
	public class AvatarHairStyle : INotifyPropertyChanging, INotifyPropertyChanged {
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Name;
		
		private bool _IsEnabled;
		
		private System.DateTime _CreatedDate;
		
		/// <summary>
		/// Avatars whose HairStyleID equals this style's ID, filled lazily by the DataContext or by
		/// Assign.
		/// </summary>
		private EntitySet<AccountAvatar> _AccountAvatars;

        private bool serializing = false;

		public AvatarHairStyle() {
			this.Initialize();
		}
		
		[Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[DataMember(Order=1)]
		[global::System.ComponentModel.Description(@"Avatar.HairStyle.ID: PK_HairStyle (ID)")]
		public int ID {
			get {
				return this._ID;
			}
			set {
				if ((this._ID != value)) {
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Required display text, up to 50 Unicode characters.
		/// </summary>
		[Column(Storage="_Name", DbType="nvarchar(50) NOT NULL", CanBeNull=false)]
		[DataMember(Order=2)]
		[global::System.ComponentModel.Description(@"Avatar.HairStyle.Name: The UI display text for the hair style")]
		public string Name {
			get {
				return this._Name;
			}
			set {
				if ((this._Name != value)) {
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[Column(Storage="_IsEnabled", DbType="bit NOT NULL")]
		[DataMember(Order=3)]
		[global::System.ComponentModel.Description(@"Avatar.HairStyle.IsEnabled")]
		public bool IsEnabled {
			get {
				return this._IsEnabled;
			}
			set {
				if ((this._IsEnabled != value)) {
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
				}
			}
		}
		
		/// <summary>
		/// Supplied by the database and synced back after every insert and update.
		/// </summary>
		[Column(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
		[DataMember(Order=4)]
		[global::System.ComponentModel.Description(@"Avatar.HairStyle.CreatedDate")]
		public System.DateTime CreatedDate {
			get {
				return this._CreatedDate;
			}
			set {
				if ((this._CreatedDate != value)) {
					this.SendPropertyChanging();
					this._CreatedDate = value;
					this.SendPropertyChanged("CreatedDate");
				}
			}
		}
		
		/// <summary>
		/// One hair style to many AccountAvatar rows, joined on HairStyleID.
		/// </summary>
		[Association(Name="AvatarHairStyle_AccountAvatar", Storage="_AccountAvatars", ThisKey="ID", OtherKey="HairStyleID")]
		[DataMember(Order=5,EmitDefaultValue=false)]
		public EntitySet<AccountAvatar> AccountAvatars {
			get {
                // While serializing, an unloaded set becomes null and, with
                // EmitDefaultValue=false, is omitted rather than loading every avatar of the
                // style.
                if (serializing && !this._AccountAvatars.HasLoadedOrAssignedValues)
                    return null;
                return this._AccountAvatars;
			}
			set {
                this._AccountAvatars.Assign(value);
            }
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(string propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_AccountAvatars(AccountAvatar entity) {
			this.SendPropertyChanging();
			// Flags this style as changing, then points the added avatar's AvatarHairStyle at it.
			entity.AvatarHairStyle = this;
		}
		
		private void detach_AccountAvatars(AccountAvatar entity) {
			this.SendPropertyChanging();
			// The removed avatar's AvatarHairStyle becomes null.
			entity.AvatarHairStyle = null;
		}

		private void Initialize() {
			this._AccountAvatars = new EntitySet<AccountAvatar>(new Action<AccountAvatar>(this.attach_AccountAvatars), new Action<AccountAvatar>(this.detach_AccountAvatars));
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnDeserializing]
		public void OnDeserializing(StreamingContext context) {
			// Rebuilds the avatar set for a deserialized object, whose constructor was not run.
			this.Initialize();
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnSerializing]
		public void OnSerializing(StreamingContext context) {
			// Set here and cleared in OnSerialized, bracketing the write of this object.
			serializing = true;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[OnSerialized]
		public void OnSerialized(StreamingContext context) {
			serializing = false;
		}
	}
}
#pragma warning restore 1591
