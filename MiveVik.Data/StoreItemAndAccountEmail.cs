namespace MiveVik.Data {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System;

    /// <summary>
    /// Store.Item: Contains all of the items that we have available, enabled or not.
    /// Indexes:
    /// PK_Gear (ID); 
    /// [Heap Table] ()
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Store.Item")]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [global::System.ComponentModel.DescriptionAttribute("Store.Item: Contains all of the items that we have available, enabled or not.\r\nIndexes:" +
@"
PK_Gear (ID); 
[Heap Table] ()")]
    public partial class StoreItem : INotifyPropertyChanging, INotifyPropertyChanged {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private long _ID;

        private System.Nullable<int> _GenderID;

        private int _ItemTypeID;

        private int _MinimumRankID;

        private string _AssetIdentifier;

        private string _AssetTextureIdentifier;

        private string _Name;

        private System.Nullable<int> _CoinCost;

        private System.Nullable<int> _SpaceGemCost;

        private bool _IsEnabled;

        private System.DateTime _CreatedDate;

        private EntitySet<AvatarItemToLocker> _AvatarItemToLockers;

        private EntitySet<AvatarGear> _AvatarGears;

        private EntitySet<StoreAttributeToItem> _StoreAttributeToItems;

        private EntityRef<StoreItemType> _StoreItemType;

        private EntityRef<SystemRank> _SystemRank;

        private EntityRef<SiteGender> _SiteGender;

        private bool serializing;

    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnIDChanging(long value);
    partial void OnIDChanged();
    partial void OnGenderIDChanging(System.Nullable<int> value);
    partial void OnGenderIDChanged();
    partial void OnItemTypeIDChanging(int value);
    partial void OnItemTypeIDChanged();
    partial void OnMinimumRankIDChanging(int value);
    partial void OnMinimumRankIDChanged();
    partial void OnAssetIdentifierChanging(string value);
    partial void OnAssetIdentifierChanged();
    partial void OnAssetTextureIdentifierChanging(string value);
    partial void OnAssetTextureIdentifierChanged();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnCoinCostChanging(System.Nullable<int> value);
    partial void OnCoinCostChanged();
    partial void OnSpaceGemCostChanging(System.Nullable<int> value);
    partial void OnSpaceGemCostChanged();
    partial void OnIsEnabledChanging(bool value);
    partial void OnIsEnabledChanged();
    partial void OnCreatedDateChanging(System.DateTime value);
    partial void OnCreatedDateChanged();
    #endregion

        public StoreItem() {
            this.Initialize();
        }

        /// <summary>
        /// Store.Item.ID: Identifier
        /// PK_Gear (ID)
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="bigint NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.ID: Identifier\r\nPK_Gear (ID)")]
        public long ID {
            get {
                return this._ID;
            }
            set {
                if ((this._ID != value)) {
                    this.OnIDChanging(value);
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                    this.OnIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GenderID", DbType="int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.GenderID")]
        public System.Nullable<int> GenderID {
            get {
                return this._GenderID;
            }
            set {
                if ((this._GenderID != value)) {
                    if (this._SiteGender.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnGenderIDChanging(value);
                    this.SendPropertyChanging();
                    this._GenderID = value;
                    this.SendPropertyChanged("GenderID");
                    this.OnGenderIDChanged();
                }
            }
        }

        /// <summary>
        /// Store.Item.ItemTypeID: Associated Gear Type ID
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemTypeID", DbType="int NOT NULL")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.ItemTypeID: Associated Gear Type ID")]
        public int ItemTypeID {
            get {
                return this._ItemTypeID;
            }
            set {
                if ((this._ItemTypeID != value)) {
                    if (this._StoreItemType.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnItemTypeIDChanging(value);
                    this.SendPropertyChanging();
                    this._ItemTypeID = value;
                    this.SendPropertyChanged("ItemTypeID");
                    this.OnItemTypeIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MinimumRankID", DbType="int NOT NULL")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.MinimumRankID")]
        public int MinimumRankID {
            get {
                return this._MinimumRankID;
            }
            set {
                if ((this._MinimumRankID != value)) {
                    if (this._SystemRank.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnMinimumRankIDChanging(value);
                    this.SendPropertyChanging();
                    this._MinimumRankID = value;
                    this.SendPropertyChanged("MinimumRankID");
                    this.OnMinimumRankIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssetIdentifier", DbType="nvarchar(50)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.AssetIdentifier")]
        public string AssetIdentifier {
            get {
                return this._AssetIdentifier;
            }
            set {
                if ((this._AssetIdentifier != value)) {
                    this.OnAssetIdentifierChanging(value);
                    this.SendPropertyChanging();
                    this._AssetIdentifier = value;
                    this.SendPropertyChanged("AssetIdentifier");
                    this.OnAssetIdentifierChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssetTextureIdentifier", DbType="nvarchar(50)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.AssetTextureIdentifier")]
        public string AssetTextureIdentifier {
            get {
                return this._AssetTextureIdentifier;
            }
            set {
                if ((this._AssetTextureIdentifier != value)) {
                    this.OnAssetTextureIdentifierChanging(value);
                    this.SendPropertyChanging();
                    this._AssetTextureIdentifier = value;
                    this.SendPropertyChanged("AssetTextureIdentifier");
                    this.OnAssetTextureIdentifierChanged();
                }
            }
        }

        /// <summary>
        /// Store.Item.Name: The UI display text for the piece of gear
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="nvarchar(100) NOT NULL", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.Name: The UI display text for the piece of gear")]
        public string Name {
            get {
                return this._Name;
            }
            set {
                if ((this._Name != value)) {
                    this.OnNameChanging(value);
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                    this.OnNameChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoinCost", DbType="int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.CoinCost")]
        public System.Nullable<int> CoinCost {
            get {
                return this._CoinCost;
            }
            set {
                if ((this._CoinCost != value)) {
                    this.OnCoinCostChanging(value);
                    this.SendPropertyChanging();
                    this._CoinCost = value;
                    this.SendPropertyChanged("CoinCost");
                    this.OnCoinCostChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SpaceGemCost", DbType="int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.SpaceGemCost")]
        public System.Nullable<int> SpaceGemCost {
            get {
                return this._SpaceGemCost;
            }
            set {
                if ((this._SpaceGemCost != value)) {
                    this.OnSpaceGemCostChanging(value);
                    this.SendPropertyChanging();
                    this._SpaceGemCost = value;
                    this.SendPropertyChanged("SpaceGemCost");
                    this.OnSpaceGemCostChanged();
                }
            }
        }

        /// <summary>
        /// Store.Item.IsEnabled: If it is currently enabled or not. 
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEnabled", DbType="bit NOT NULL")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.IsEnabled: If it is currently enabled or not. ")]
        public bool IsEnabled {
            get {
                return this._IsEnabled;
            }
            set {
                if ((this._IsEnabled != value)) {
                    this.OnIsEnabledChanging(value);
                    this.SendPropertyChanging();
                    this._IsEnabled = value;
                    this.SendPropertyChanged("IsEnabled");
                    this.OnIsEnabledChanged();
                }
            }
        }

        /// <summary>
        /// Store.Item.CreatedDate: 
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        [global::System.ComponentModel.DescriptionAttribute("Store.Item.CreatedDate: ")]
        public System.DateTime CreatedDate {
            get {
                return this._CreatedDate;
            }
            set {
                if ((this._CreatedDate != value)) {
                    this.OnCreatedDateChanging(value);
                    this.SendPropertyChanging();
                    this._CreatedDate = value;
                    this.SendPropertyChanged("CreatedDate");
                    this.OnCreatedDateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="StoreItem_AvatarItemToLocker", Storage="_AvatarItemToLockers", ThisKey="ID", OtherKey="ItemID")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=12, EmitDefaultValue=false)]
        public EntitySet<AvatarItemToLocker> AvatarItemToLockers {
            get {
                if ((serializing && !this._AvatarItemToLockers.HasLoadedOrAssignedValues)) {
                    return null;
                }
                return this._AvatarItemToLockers;
            }
            set {
                this._AvatarItemToLockers.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="StoreItem_AvatarGear", Storage="_AvatarGears", ThisKey="ID", OtherKey="ItemID")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=13, EmitDefaultValue=false)]
        public EntitySet<AvatarGear> AvatarGears {
            get {
                if ((serializing && !this._AvatarGears.HasLoadedOrAssignedValues)) {
                    return null;
                }
                return this._AvatarGears;
            }
            set {
                this._AvatarGears.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="StoreItem_StoreAttributeToItem", Storage="_StoreAttributeToItems", ThisKey="ID", OtherKey="ItemID")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=14, EmitDefaultValue=false)]
        public EntitySet<StoreAttributeToItem> StoreAttributeToItems {
            get {
                if ((serializing && !this._StoreAttributeToItems.HasLoadedOrAssignedValues)) {
                    return null;
                }
                return this._StoreAttributeToItems;
            }
            set {
                this._StoreAttributeToItems.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="StoreItemType_StoreItem", Storage="_StoreItemType", ThisKey="ItemTypeID", OtherKey="ID", IsForeignKey=true)]
        public StoreItemType StoreItemType {
            get {
                return this._StoreItemType.Entity;
            }
            set {
                StoreItemType previousValue = this._StoreItemType.Entity;
                if (((previousValue != value) 
                            || (this._StoreItemType.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._StoreItemType.Entity = null;
                        previousValue.StoreItems.Remove(this);
                    }
                    this._StoreItemType.Entity = value;
                    if ((value != null)) {
                        value.StoreItems.Add(this);
                        this._ItemTypeID = value.ID;
                    }
                    else {
                        this._ItemTypeID = default(int);
                    }
                    this.SendPropertyChanged("StoreItemType");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="SystemRank_StoreItem", Storage="_SystemRank", ThisKey="MinimumRankID", OtherKey="ID", IsForeignKey=true)]
        public SystemRank SystemRank {
            get {
                return this._SystemRank.Entity;
            }
            set {
                SystemRank previousValue = this._SystemRank.Entity;
                if (((previousValue != value) 
                            || (this._SystemRank.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._SystemRank.Entity = null;
                        previousValue.StoreItems.Remove(this);
                    }
                    this._SystemRank.Entity = value;
                    if ((value != null)) {
                        value.StoreItems.Add(this);
                        this._MinimumRankID = value.ID;
                    }
                    else {
                        this._MinimumRankID = default(int);
                    }
                    this.SendPropertyChanged("SystemRank");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="SiteGender_StoreItem", Storage="_SiteGender", ThisKey="GenderID", OtherKey="ID", IsForeignKey=true)]
        public SiteGender SiteGender {
            get {
                return this._SiteGender.Entity;
            }
            set {
                SiteGender previousValue = this._SiteGender.Entity;
                if (((previousValue != value) 
                            || (this._SiteGender.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._SiteGender.Entity = null;
                        previousValue.StoreItems.Remove(this);
                    }
                    this._SiteGender.Entity = value;
                    if ((value != null)) {
                        value.StoreItems.Add(this);
                        this._GenderID = value.ID;
                    }
                    else {
                        this._GenderID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("SiteGender");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void attach_AvatarItemToLockers(AvatarItemToLocker entity) {
            this.SendPropertyChanging();
            entity.StoreItem = this;
        }

        private void detach_AvatarItemToLockers(AvatarItemToLocker entity) {
            this.SendPropertyChanging();
            entity.StoreItem = null;
        }

        private void attach_AvatarGears(AvatarGear entity) {
            this.SendPropertyChanging();
            entity.StoreItem = this;
        }

        private void detach_AvatarGears(AvatarGear entity) {
            this.SendPropertyChanging();
            entity.StoreItem = null;
        }

        private void attach_StoreAttributeToItems(StoreAttributeToItem entity) {
            this.SendPropertyChanging();
            entity.StoreItem = this;
        }

        private void detach_StoreAttributeToItems(StoreAttributeToItem entity) {
            this.SendPropertyChanging();
            entity.StoreItem = null;
        }

        private void Initialize() {
            this._AvatarItemToLockers = new EntitySet<AvatarItemToLocker>(new Action<AvatarItemToLocker>(this.attach_AvatarItemToLockers), new Action<AvatarItemToLocker>(this.detach_AvatarItemToLockers));
            this._AvatarGears = new EntitySet<AvatarGear>(new Action<AvatarGear>(this.attach_AvatarGears), new Action<AvatarGear>(this.detach_AvatarGears));
            this._StoreAttributeToItems = new EntitySet<StoreAttributeToItem>(new Action<StoreAttributeToItem>(this.attach_StoreAttributeToItems), new Action<StoreAttributeToItem>(this.detach_StoreAttributeToItems));
            this._StoreItemType = default(EntityRef<StoreItemType>);
            this._SystemRank = default(EntityRef<SystemRank>);
            this._SiteGender = default(EntityRef<SiteGender>);
            OnCreated();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId="context")]
        [global::System.Runtime.Serialization.OnDeserializing()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context) {
            this.Initialize();
        }

        [global::System.Runtime.Serialization.OnSerializing()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context) {
            this.serializing = true;
        }

        [global::System.Runtime.Serialization.OnSerialized()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context) {
            this.serializing = false;
        }
    }
}
namespace MiveVik.Data {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System;

    /// <summary>
    /// Account.Email: Contains the email addresses that are accosiated with the accounts. 
    /// 
    /// We have the ability to do 1 to many, but the initial interface will store it as a 1:1 relationship.
    /// Indexes:
    /// PK_Email (ID)
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Account.Email")]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [global::System.ComponentModel.DescriptionAttribute("Account.Email: Contains the email addresses that are accosiated with the accounts. \r\n" +
"\r\n" +
"We have the ability to do 1 to many, but the initial interface will store it as " +
"a 1:1 relationship.\r\nIndexes:\r\nPK_Email (ID)")]
    public partial class AccountEmail : INotifyPropertyChanging, INotifyPropertyChanged {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private long _ID;

        private long _AccountID;

        private bool _IsPrimary;

        private System.Guid _VerificationKey;

        private bool _IsVerified;

        private bool _IsEnabled;

        private System.DateTime _CreatedDate;

        private EntityRef<SystemAccount> _SystemAccount;

    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnIDChanging(long value);
    partial void OnIDChanged();
    partial void OnAccountIDChanging(long value);
    partial void OnAccountIDChanged();
    partial void OnIsPrimaryChanging(bool value);
    partial void OnIsPrimaryChanged();
    partial void OnVerificationKeyChanging(System.Guid value);
    partial void OnVerificationKeyChanged();
    partial void OnIsVerifiedChanging(bool value);
    partial void OnIsVerifiedChanged();
    partial void OnIsEnabledChanging(bool value);
    partial void OnIsEnabledChanged();
    partial void OnCreatedDateChanging(System.DateTime value);
    partial void OnCreatedDateChanged();
    #endregion

        public AccountEmail() {
            this.Initialize();
        }

        /// <summary>
        /// Account.Email.ID: Identifier
        /// PK_Email (ID)
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="bigint NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        [global::System.ComponentModel.DescriptionAttribute("Account.Email.ID: Identifier\r\nPK_Email (ID)")]
        public long ID {
            get {
                return this._ID;
            }
            set {
                if ((this._ID != value)) {
                    this.OnIDChanging(value);
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                    this.OnIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountID", DbType="bigint NOT NULL")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        [global::System.ComponentModel.DescriptionAttribute("Account.Email.AccountID")]
        public long AccountID {
            get {
                return this._AccountID;
            }
            set {
                if ((this._AccountID != value)) {
                    if (this._SystemAccount.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnAccountIDChanging(value);
                    this.SendPropertyChanging();
                    this._AccountID = value;
                    this.SendPropertyChanged("AccountID");
                    this.OnAccountIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPrimary", DbType="bit NOT NULL")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        [global::System.ComponentModel.DescriptionAttribute("Account.Email.IsPrimary")]
        public bool IsPrimary {
            get {
                return this._IsPrimary;
            }
            set {
                if ((this._IsPrimary != value)) {
                    this.OnIsPrimaryChanging(value);
                    this.SendPropertyChanging();
                    this._IsPrimary = value;
                    this.SendPropertyChanged("IsPrimary");
                    this.OnIsPrimaryChanged();
                }
            }
        }

        /// <summary>
        /// Account.Email.VerificationKey: 
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VerificationKey", AutoSync=AutoSync.Always, DbType="uniqueidentifier NOT NULL", IsDbGenerated=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        [global::System.ComponentModel.DescriptionAttribute("Account.Email.VerificationKey")]
        public System.Guid VerificationKey {
            get {
                return this._VerificationKey;
            }
            set {
                if ((this._VerificationKey != value)) {
                    this.OnVerificationKeyChanging(value);
                    this.SendPropertyChanging();
                    this._VerificationKey = value;
                    this.SendPropertyChanged("VerificationKey");
                    this.OnVerificationKeyChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsVerified", DbType="bit NOT NULL")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        [global::System.ComponentModel.DescriptionAttribute("Account.Email.IsVerified")]
        public bool IsVerified {
            get {
                return this._IsVerified;
            }
            set {
                if ((this._IsVerified != value)) {
                    this.OnIsVerifiedChanging(value);
                    this.SendPropertyChanging();
                    this._IsVerified = value;
                    this.SendPropertyChanged("IsVerified");
                    this.OnIsVerifiedChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEnabled", DbType="bit NOT NULL")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        [global::System.ComponentModel.DescriptionAttribute("Account.Email.IsEnabled")]
        public bool IsEnabled {
            get {
                return this._IsEnabled;
            }
            set {
                if ((this._IsEnabled != value)) {
                    this.OnIsEnabledChanging(value);
                    this.SendPropertyChanging();
                    this._IsEnabled = value;
                    this.SendPropertyChanged("IsEnabled");
                    this.OnIsEnabledChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        [global::System.ComponentModel.DescriptionAttribute("Account.Email.CreatedDate")]
        public System.DateTime CreatedDate {
            get {
                return this._CreatedDate;
            }
            set {
                if ((this._CreatedDate != value)) {
                    this.OnCreatedDateChanging(value);
                    this.SendPropertyChanging();
                    this._CreatedDate = value;
                    this.SendPropertyChanged("CreatedDate");
                    this.OnCreatedDateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="SystemAccount_AccountEmail", Storage="_SystemAccount", ThisKey="AccountID", OtherKey="ID", IsForeignKey=true)]
        public SystemAccount SystemAccount {
            get {
                return this._SystemAccount.Entity;
            }
            set {
                SystemAccount previousValue = this._SystemAccount.Entity;
                if (((previousValue != value) 
                            || (this._SystemAccount.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._SystemAccount.Entity = null;
                        previousValue.AccountEmails.Remove(this);
                    }
                    this._SystemAccount.Entity = value;
                    if ((value != null)) {
                        value.AccountEmails.Add(this);
                        this._AccountID = value.ID;
                    }
                    else {
                        this._AccountID = default(long);
                    }
                    this.SendPropertyChanged("SystemAccount");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void Initialize() {
            this._SystemAccount = default(EntityRef<SystemAccount>);
            OnCreated();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId="context")]
        [global::System.Runtime.Serialization.OnDeserializing()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context) {
            this.Initialize();
        }
    }
}
