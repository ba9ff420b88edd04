/*
 * Maps the Avatar.PantStyle table for LINQ to SQL and for data-contract serialization: a
 * database-generated ID and the set of AccountAvatar rows whose PantStyleID matches it. Adding or
 * removing an avatar in that set runs attach or detach, which set or clear the avatar's
 * AvatarPantStyle. OnSerializing and OnSerialized share the serializing flag to bracket a write,
 * and OnDeserializing rebuilds the set, because the serializer skips the constructor.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace MiveVik.Data
{
	[DataContract]
	[Table(Name="Avatar.PantStyle")]
	[Description("Avatar.PantStyle: Contains the pant style informtion\r\nIndexes:\r\nPK_PantStyle (ID)")]
	public class AvatarPantStyle : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging call,
		/// so listeners learn only that this entity is about to change, not which member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _ID;
		private EntitySet<AccountAvatar> _AccountAvatars;
		private bool serializing;
		public AvatarPantStyle()
		{
			this.Initialize();
		}
		[DataMember(Order=1)]
		[Description("Avatar.PantStyle.ID: PK_PantStyle (ID)")]
		[Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
		[DataMember(Order=2, EmitDefaultValue=false)]
		[Association(Name="AvatarPantStyle_AccountAvatar", Storage="_AccountAvatars", ThisKey="ID", OtherKey="PantStyleID")]
		public EntitySet<AccountAvatar> AccountAvatars
		{
			get
			{
				// While serializing, a set that was never loaded or assigned reads as null.
				// EmitDefaultValue=false then drops the member, and the serializer does not
				// enumerate the set, which could load it from the database.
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
			entity.AvatarPantStyle = this;
		}
		private void detach_AccountAvatars(AccountAvatar entity)
		{
			this.SendPropertyChanging();
			entity.AvatarPantStyle = null;
		}
		private void Initialize()
		{
			this._AccountAvatars = new EntitySet<AccountAvatar>(new Action<AccountAvatar>(this.attach_AccountAvatars), new Action<AccountAvatar>(this.detach_AccountAvatars));
		}
		[OnDeserializing()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			// Without this call _AccountAvatars would be null after deserialization, since the
			// constructor did not run.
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
}
