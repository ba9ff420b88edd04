#region Using
using System;
#if !NO_SERVICE_INTERFACE_MATRIXATTRIBUTE
using MiveVik.Data.Entities.Output.Utility;
#endif
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
#endregion
namespace MiveVik.Data
{
    [DataContract]
    [Table(Name="Account.Avatar")]
    [Description("Account.Avatar: Contains the avatar information\r\nIndexes:\r\nPK_Avatar (ID)")]
    public class AccountAvatar : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        #region AttributeMatrix
        #if !NO_SERVICE_INTERFACE_MATRIXATTRIBUTE
        private AttributeMatrix _AttributeMatrix;
        [DataMember(Order=1000)]
        public AttributeMatrix AttributeMatrix
        {
            get { return this._AttributeMatrix; }
            set
            {
                if((this._AttributeMatrix != value))
                {
                    this._AttributeMatrix = value;
                }
            }
        }
        #endif
        #endregion
        private long _ID;
        private long _AccountID;
        private int _GenderID;
        private int _RankID;
        private string _SkinTextureIdentifier;
        private int _HairStyleID;
        private System.Nullable<System.DateTime> _LastLoginDate;
        private int _PantStyleColorID;
        private string _Name;
        private int _Experience;
        private int _ZazaDollars;
        private bool _IsEnabled;
        private System.DateTime _CreatedDate;
        private int _HairStyleColorID;
        private int _FacialStructureID;
        private int _FacialStructureColorID;
        private int _ChestStyleID;
        private int _ChestStyleColorID;
        private int _PantStyleID;
        private System.Data.Linq.EntitySet<AvatarGear> _AvatarGears;
        private System.Data.Linq.EntityRef<SystemAccount> _SystemAccount;
        private System.Data.Linq.EntityRef<SiteGender> _SiteGender;
        private System.Data.Linq.EntityRef<AvatarHairStyle> _AvatarHairStyle;
        private System.Data.Linq.EntityRef<AvatarFacialStructure> _AvatarFacialStructure;
        private System.Data.Linq.EntityRef<AvatarChestStyle> _AvatarChestStyle;
        private System.Data.Linq.EntityRef<AvatarPantStyle> _AvatarPantStyle;
        private System.Data.Linq.EntityRef<SystemRank> _SystemRank;
        private bool serializing;
        public AccountAvatar()
        {
            this.Initialize();
        }
        [DataMember(Order=1)]
        [Description("Account.Avatar.ID: Identifier\r\nPK_Avatar (ID)")]
        [Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="bigint NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public long ID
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
        [Column(Storage="_AccountID", DbType="bigint NOT NULL")]
        [Description("Account.Avatar.AccountID: Associated AccountID")]
        public long AccountID
        {
            get
            {
                return this._AccountID;
            }
            set
            {
                if((this._AccountID != value))
                {
                    if(this._SystemAccount.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AccountID = value;
                    this.SendPropertyChanged("AccountID");
                }
            }
        }
        [DataMember(Order=3)]
        [Column(Storage="_GenderID", DbType="int NOT NULL")]
        [Description("Account.Avatar.GenderID: Associated GenderID")]
        public int GenderID
        {
            get
            {
                return this._GenderID;
            }
            set
            {
                if((this._GenderID != value))
                {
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
        [DataMember(Order=4)]
        [Column(Storage="_RankID", DbType="int NOT NULL")]
        [Description("Account.Avatar.RankID: Associated RankID")]
        public int RankID
        {
            get
            {
                return this._RankID;
            }
            set
            {
                if((this._RankID != value))
                {
                    if(this._SystemRank.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._RankID = value;
                    this.SendPropertyChanged("RankID");
                }
            }
        }
        [DataMember(Order=5)]
        [Column(Storage="_SkinTextureIdentifier", CanBeNull=false, DbType="nvarchar(50) NOT NULL")]
        [Description("Account.Avatar.SkinTextureIdentifier")]
        public string SkinTextureIdentifier
        {
            get
            {
                return this._SkinTextureIdentifier;
            }
            set
            {
                if((this._SkinTextureIdentifier != value))
                {
                    this.SendPropertyChanging();
                    this._SkinTextureIdentifier = value;
                    this.SendPropertyChanged("SkinTextureIdentifier");
                }
            }
        }
        [DataMember(Order=6)]
        [Column(Storage="_HairStyleID", DbType="int NOT NULL")]
        [Description("Account.Avatar.HairStyleID: Associated HairStyleID")]
        public int HairStyleID
        {
            get
            {
                return this._HairStyleID;
            }
            set
            {
                if((this._HairStyleID != value))
                {
                    if(this._AvatarHairStyle.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._HairStyleID = value;
                    this.SendPropertyChanged("HairStyleID");
                }
            }
        }
        [DataMember(Order=7)]
        [Column(Storage="_LastLoginDate", DbType="datetime")]
        [Description("Account.Avatar.LastLoginDate: Last date and time this avatar was accessed")]
        public System.Nullable<System.DateTime> LastLoginDate
        {
            get
            {
                return this._LastLoginDate;
            }
            set
            {
                if((this._LastLoginDate != value))
                {
                    this.SendPropertyChanging();
                    this._LastLoginDate = value;
                    this.SendPropertyChanged("LastLoginDate");
                }
            }
        }
        [DataMember(Order=8)]
        [Column(Storage="_PantStyleColorID", DbType="int NOT NULL")]
        [Description("Account.Avatar.PantStyleColorID: Associated PantStyleID")]
        public int PantStyleColorID
        {
            get
            {
                return this._PantStyleColorID;
            }
            set
            {
                if((this._PantStyleColorID != value))
                {
                    this.SendPropertyChanging();
                    this._PantStyleColorID = value;
                    this.SendPropertyChanged("PantStyleColorID");
                }
            }
        }
        [DataMember(Order=9)]
        [Column(Storage="_Name", CanBeNull=false, DbType="nvarchar(50) NOT NULL")]
        [Description("Account.Avatar.Name: Name if the Avatar character")]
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
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                }
            }
        }
        [DataMember(Order=10)]
        [Column(Storage="_Experience", DbType="int NOT NULL")]
        [Description("Account.Avatar.Experience")]
        public int Experience
        {
            get
            {
                return this._Experience;
            }
            set
            {
                if((this._Experience != value))
                {
                    this.SendPropertyChanging();
                    this._Experience = value;
                    this.SendPropertyChanged("Experience");
                }
            }
        }
        [DataMember(Order=11)]
        [Column(Storage="_ZazaDollars", DbType="int NOT NULL")]
        [Description("Account.Avatar.ZazaDollars")]
        public int ZazaDollars
        {
            get
            {
                return this._ZazaDollars;
            }
            set
            {
                if((this._ZazaDollars != value))
                {
                    this.SendPropertyChanging();
                    this._ZazaDollars = value;
                    this.SendPropertyChanged("ZazaDollars");
                }
            }
        }
        [DataMember(Order=12)]
        [Column(Storage="_IsEnabled", DbType="bit NOT NULL")]
        [Description("Account.Avatar.IsEnabled")]
        public bool IsEnabled
        {
            get
            {
                return this._IsEnabled;
            }
            set
            {
                if((this._IsEnabled != value))
                {
                    this.SendPropertyChanging();
                    this._IsEnabled = value;
                    this.SendPropertyChanged("IsEnabled");
                }
            }
        }
        [DataMember(Order=13)]
        [Column(Storage="_CreatedDate", AutoSync=AutoSync.Always, DbType="datetime NOT NULL", IsDbGenerated=true)]
        [Description("Account.Avatar.CreatedDate")]
        public System.DateTime CreatedDate
        {
            get
            {
                return this._CreatedDate;
            }
            set
            {
                if((this._CreatedDate != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedDate = value;
                    this.SendPropertyChanged("CreatedDate");
                }
            }
        }
        [DataMember(Order=14)]
        [Column(Storage="_HairStyleColorID", DbType="int NOT NULL")]
        [Description("Account.Avatar.HairStyleColorID: Associated HairStyleID")]
        public int HairStyleColorID
        {
            get
            {
                return this._HairStyleColorID;
            }
            set
            {
                if((this._HairStyleColorID != value))
                {
                    this.SendPropertyChanging();
                    this._HairStyleColorID = value;
                    this.SendPropertyChanged("HairStyleColorID");
                }
            }
        }
        [DataMember(Order=15)]
        [Column(Storage="_FacialStructureID", DbType="int NOT NULL")]
        [Description("Account.Avatar.FacialStructureID: Associated FacialStructureID")]
        public int FacialStructureID
        {
            get
            {
                return this._FacialStructureID;
            }
            set
            {
                if((this._FacialStructureID != value))
                {
                    if(this._AvatarFacialStructure.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FacialStructureID = value;
                    this.SendPropertyChanged("FacialStructureID");
                }
            }
        }
        [DataMember(Order=16)]
        [Column(Storage="_FacialStructureColorID", DbType="int NOT NULL")]
        [Description("Account.Avatar.FacialStructureColorID: Associated FacialStructureID")]
        public int FacialStructureColorID
        {
            get
            {
                return this._FacialStructureColorID;
            }
            set
            {
                if((this._FacialStructureColorID != value))
                {
                    this.SendPropertyChanging();
                    this._FacialStructureColorID = value;
                    this.SendPropertyChanged("FacialStructureColorID");
                }
            }
        }
        [DataMember(Order=17)]
        [Column(Storage="_ChestStyleID", DbType="int NOT NULL")]
        [Description("Account.Avatar.ChestStyleID: Associated ChectStyleID")]
        public int ChestStyleID
        {
            get
            {
                return this._ChestStyleID;
            }
            set
            {
                if((this._ChestStyleID != value))
                {
                    if(this._AvatarChestStyle.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ChestStyleID = value;
                    this.SendPropertyChanged("ChestStyleID");
                }
            }
        }
        [DataMember(Order=18)]
        [Column(Storage="_ChestStyleColorID", DbType="int NOT NULL")]
        [Description("Account.Avatar.ChestStyleColorID: Associated ChectStyleID")]
        public int ChestStyleColorID
        {
            get
            {
                return this._ChestStyleColorID;
            }
            set
            {
                if((this._ChestStyleColorID != value))
                {
                    this.SendPropertyChanging();
                    this._ChestStyleColorID = value;
                    this.SendPropertyChanged("ChestStyleColorID");
                }
            }
        }
        [DataMember(Order=19)]
        [Column(Storage="_PantStyleID", DbType="int NOT NULL")]
        [Description("Account.Avatar.PantStyleID: Associated PantStyleID")]
        public int PantStyleID
        {
            get
            {
                return this._PantStyleID;
            }
            set
            {
                if((this._PantStyleID != value))
                {
                    if(this._AvatarPantStyle.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PantStyleID = value;
                    this.SendPropertyChanged("PantStyleID");
                }
            }
        }
        [DataMember(EmitDefaultValue=false, Order=20)]
        [Association(Name="AccountAvatar_AvatarGear", Storage="_AvatarGears", ThisKey="ID", OtherKey="AvatarID")]
        public System.Data.Linq.EntitySet<AvatarGear> AvatarGears
        {
            get
            {
                if(this.serializing && !this._AvatarGears.HasLoadedOrAssignedValues)
                {
                    return null;
                }
                return this._AvatarGears;
            }
            set
            {
                this._AvatarGears.Assign(value);
            }
        }
        [Association(Name="SystemAccount_AccountAvatar", Storage="_SystemAccount", ThisKey="AccountID", OtherKey="ID", IsForeignKey=true)]
        public SystemAccount SystemAccount
        {
            get
            {
                return this._SystemAccount.Entity;
            }
            set
            {
                SystemAccount previousValue = this._SystemAccount.Entity;
                if(((previousValue != value) || (this._SystemAccount.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if((previousValue != null))
                    {
                        this._SystemAccount.Entity = null;
                        previousValue.AccountAvatars.Remove(this);
                    }
                    this._SystemAccount.Entity = value;
                    if((value != null))
                    {
                        value.AccountAvatars.Add(this);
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
        [Association(Name="SiteGender_AccountAvatar", Storage="_SiteGender", ThisKey="GenderID", OtherKey="ID", IsForeignKey=true)]
        public SiteGender SiteGender
        {
            get
            {
                return this._SiteGender.Entity;
            }
            set
            {
                SiteGender previousValue = this._SiteGender.Entity;
                if(((previousValue != value) || (this._SiteGender.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if((previousValue != null))
                    {
                        this._SiteGender.Entity = null;
                        previousValue.AccountAvatars.Remove(this);
                    }
                    this._SiteGender.Entity = value;
                    if((value != null))
                    {
                        value.AccountAvatars.Add(this);
                        this._GenderID = value.ID;
                    }
                    else
                    {
                        this._GenderID = default(int);
                    }
                    this.SendPropertyChanged("SiteGender");
                }
            }
        }
        [Association(Name="AvatarHairStyle_AccountAvatar", Storage="_AvatarHairStyle", ThisKey="HairStyleID", OtherKey="ID", IsForeignKey=true)]
        public AvatarHairStyle AvatarHairStyle
        {
            get
            {
                return this._AvatarHairStyle.Entity;
            }
            set
            {
                AvatarHairStyle previousValue = this._AvatarHairStyle.Entity;
                if(((previousValue != value) || (this._AvatarHairStyle.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if((previousValue != null))
                    {
                        this._AvatarHairStyle.Entity = null;
                        previousValue.AccountAvatars.Remove(this);
                    }
                    this._AvatarHairStyle.Entity = value;
                    if((value != null))
                    {
                        value.AccountAvatars.Add(this);
                        this._HairStyleID = value.ID;
                    }
                    else
                    {
                        this._HairStyleID = default(int);
                    }
                    this.SendPropertyChanged("AvatarHairStyle");
                }
            }
        }
        [Association(Name="AvatarFacialStructure_AccountAvatar", Storage="_AvatarFacialStructure", ThisKey="FacialStructureID", OtherKey="ID", IsForeignKey=true)]
        public AvatarFacialStructure AvatarFacialStructure
        {
            get
            {
                return this._AvatarFacialStructure.Entity;
            }
            set
            {
                AvatarFacialStructure previousValue = this._AvatarFacialStructure.Entity;
                if(((previousValue != value) || (this._AvatarFacialStructure.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if((previousValue != null))
                    {
                        this._AvatarFacialStructure.Entity = null;
                        previousValue.AccountAvatars.Remove(this);
                    }
                    this._AvatarFacialStructure.Entity = value;
                    if((value != null))
                    {
                        value.AccountAvatars.Add(this);
                        this._FacialStructureID = value.ID;
                    }
                    else
                    {
                        this._FacialStructureID = default(int);
                    }
                    this.SendPropertyChanged("AvatarFacialStructure");
                }
            }
        }
        [Association(Name="AvatarChestStyle_AccountAvatar", Storage="_AvatarChestStyle", ThisKey="ChestStyleID", OtherKey="ID", IsForeignKey=true)]
        public AvatarChestStyle AvatarChestStyle
        {
            get
            {
                return this._AvatarChestStyle.Entity;
            }
            set
            {
                AvatarChestStyle previousValue = this._AvatarChestStyle.Entity;
                if(((previousValue != value) || (this._AvatarChestStyle.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if((previousValue != null))
                    {
                        this._AvatarChestStyle.Entity = null;
                        previousValue.AccountAvatars.Remove(this);
                    }
                    this._AvatarChestStyle.Entity = value;
                    if((value != null))
                    {
                        value.AccountAvatars.Add(this);
                        this._ChestStyleID = value.ID;
                    }
                    else
                    {
                        this._ChestStyleID = default(int);
                    }
                    this.SendPropertyChanged("AvatarChestStyle");
                }
            }
        }
        [Association(Name="AvatarPantStyle_AccountAvatar", Storage="_AvatarPantStyle", ThisKey="PantStyleID", OtherKey="ID", IsForeignKey=true)]
        public AvatarPantStyle AvatarPantStyle
        {
            get
            {
                return this._AvatarPantStyle.Entity;
            }
            set
            {
                AvatarPantStyle previousValue = this._AvatarPantStyle.Entity;
                if(((previousValue != value) || (this._AvatarPantStyle.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if((previousValue != null))
                    {
                        this._AvatarPantStyle.Entity = null;
                        previousValue.AccountAvatars.Remove(this);
                    }
                    this._AvatarPantStyle.Entity = value;
                    if((value != null))
                    {
                        value.AccountAvatars.Add(this);
                        this._PantStyleID = value.ID;
                    }
                    else
                    {
                        this._PantStyleID = default(int);
                    }
                    this.SendPropertyChanged("AvatarPantStyle");
                }
            }
        }
        [Association(Name="SystemRank_AccountAvatar", Storage="_SystemRank", ThisKey="RankID", OtherKey="ID", IsForeignKey=true)]
        public SystemRank SystemRank
        {
            get
            {
                return this._SystemRank.Entity;
            }
            set
            {
                SystemRank previousValue = this._SystemRank.Entity;
                if(((previousValue != value) || (this._SystemRank.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if((previousValue != null))
                    {
                        this._SystemRank.Entity = null;
                        previousValue.AccountAvatars.Remove(this);
                    }
                    this._SystemRank.Entity = value;
                    if((value != null))
                    {
                        value.AccountAvatars.Add(this);
                        this._RankID = value.ID;
                    }
                    else
                    {
                        this._RankID = default(int);
                    }
                    this.SendPropertyChanged("SystemRank");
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
        private void attach_AvatarGears(AvatarGear entity)
        {
            this.SendPropertyChanging();
            entity.AccountAvatar = this;
        }
        private void detach_AvatarGears(AvatarGear entity)
        {
            this.SendPropertyChanging();
            entity.AccountAvatar = null;
        }
        private void Initialize()
        {
            this._AvatarGears = new System.Data.Linq.EntitySet<AvatarGear>(new System.Action<AvatarGear>(this.attach_AvatarGears), new System.Action<AvatarGear>(this.detach_AvatarGears));
            this._SystemAccount = default(System.Data.Linq.EntityRef<SystemAccount>);
            this._SiteGender = default(System.Data.Linq.EntityRef<SiteGender>);
            this._AvatarHairStyle = default(System.Data.Linq.EntityRef<AvatarHairStyle>);
            this._AvatarFacialStructure = default(System.Data.Linq.EntityRef<AvatarFacialStructure>);
            this._AvatarChestStyle = default(System.Data.Linq.EntityRef<AvatarChestStyle>);
            this._AvatarPantStyle = default(System.Data.Linq.EntityRef<AvatarPantStyle>);
            this._SystemRank = default(System.Data.Linq.EntityRef<SystemRank>);
        }
        [OnDeserializing()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }
        [OnSerializing()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context)
        {
            this.serializing = true;
        }
        [OnSerialized()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }
    }
}
#pragma warning restore 1591
