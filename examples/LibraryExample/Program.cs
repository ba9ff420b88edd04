// The libraries' short example: a backend signs a device up and in on MiveVik.Data (over the SQL
// Server stand-in), with MiveVik.Common's hashing and encrypted token, and hands the game its
// avatar through MiveVik.Common.Serialization.
// Run: mono examples/LibraryExample/bin/Debug/net48/LibraryExample.exe [device] [password]
using System;
using System.IO;
using System.Linq;
using MiveVik.Common.Security;
using MiveVik.Common.Serialization;
using MiveVik.Data;
using MiveVik.Data.Entities.Input.System;
using MiveVik.Data.Entities.Output.Account;
using MiveVik.Data.Entities.Output.Utility;
using SqlServer;

class Program
{
    static void Main(string[] args)
    {
        string device = args.Length > 0 ? args[0] : "device-0001";
        string password = args.Length > 1 ? args[1] : "zaza";

        SqlServerConnection connection = new SqlServerConnection();
        using (var command = connection.CreateCommand())
        {
            command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MiveVik.sql"));
            command.ExecuteNonQuery();
        }
        using (MiveVikDataContext db = new MiveVikDataContext(connection))
        {
            // Reference data, as the database would hold it.
            SiteGender female = new SiteGender { Name = "Female" };
            db.SiteGenders.InsertAllOnSubmit(new[] { new SiteGender { Name = "Male" }, female });
            db.SubmitChanges();
            db.ExecuteCommand("INSERT INTO [System].[Rank]([RequiredExperience]) VALUES ({0}), ({1}), ({2})", 0, 100, 400);
            db.ExecuteCommand("INSERT INTO [System].[NameType]([Name]) VALUES ({0}), ({1})", "First", "Last");
            db.ExecuteCommand("INSERT INTO [System].[NameBank]([GenderID], [NameTypeID], [Name]) VALUES ({0}, 1, {1}), ({0}, 1, {2}), (NULL, 2, {3}), (NULL, 2, {4})", female.ID, "Ada", "Mia", "Stone", "Rivers");
            db.ExecuteCommand("INSERT INTO [System].[Attribute]([Name], [IsEnabled], [BaseValue]) VALUES ({0}, 1, 40), ({1}, 1, 35), ({2}, 1, 50), ({3}, 1, 30)", "Power", "Agility", "Endurance", "Speed");
            db.ExecuteCommand("INSERT INTO [Store].[AttributeToItem]([ItemID], [AttributeID], [Value]) VALUES (1, 4, 15)");

            // Sign-up: the account keeps only a salted hash of the password.
            SystemAccount account = new SystemAccount { DeviceIdentifier = device, Password = Utilities.Hash(password), IsEnabled = true };
            AccountAvatar avatar = new AccountAvatar { Name = db.GenerateRandomCharacterNames("Female", 1).Single().Name, SkinTextureIdentifier = "skin-1", IsEnabled = true };
            avatar.SiteGender = female;
            avatar.RankID = db.GetCurrentRank(0).Value;
            account.AccountAvatars.Add(avatar);
            db.SystemAccounts.InsertOnSubmit(account);
            db.SubmitChanges();
            Console.WriteLine("signed up: account " + account.ID + ", avatar " + avatar.ID + " \"" + avatar.Name + "\"");

            // Sign-in: the password matches its hash, and the client gets its token.
            Console.WriteLine("password matches: " + Utilities.MatchHash(password, account.Password));
            string header = "Bearer " + Utilities.Encrypt(new AuthenticationToken { AccountID = account.ID, PrivateKey = account.PrivateKey });

            // A later request: the header's token names the account.
            AuthenticationToken token = Utilities.ExtractAuthenticationToken(header);
            SystemAccount caller = db.SystemAccounts.Single(a => a.ID == token.AccountID && a.PrivateKey == token.PrivateKey);
            AccountAvatar played = caller.AccountAvatars.Single();
            db.AvatarGears.InsertOnSubmit(new AvatarGear { LockerID = 1, ItemID = 1, AvatarID = played.ID });
            played.Experience += 150;
            played.RankID = db.GetCurrentRank(played.Experience).Value;
            db.SubmitChanges();
            Console.WriteLine("after a game: experience " + played.Experience + ", rank " + played.RankID);

            // The avatar as the game reads it.
            var attributes = db.ListAvatarAttributes(played.ID, true, true).ToDictionary(a => a.Name, a => new AttributeMatrixValue { Value = a.Value });
            Avatar output = new Avatar
            {
                ID = played.ID,
                Experience = played.Experience,
                RankID = played.RankID,
                AttributeMatrix = new AttributeMatrix { Power = attributes["Power"], Agility = attributes["Agility"], Endurance = attributes["Endurance"], Speed = attributes["Speed"] }
            };
            Console.WriteLine(Serializer.SerializeLinqToXml(output));
        }
    }
}
