/*
 * Tests of MiveVikDataContext on an empty database built by NewDatabase: inserts, updates,
 * deletes, queries across associations, the database routines, and XML serialization of loaded
 * entities. Each test opens its own database. Where a test needs rows read afresh rather than from
 * the first context's cache, it makes a second context on the same connection.
 */
using System;
using System.Data.Linq;
using System.IO;
using System.Linq;
using MiveVik.Common.Serialization;
using SqlServer;
using Xunit;

namespace MiveVik.Data.Tests
{
    public class DataContextTests
    {
        /// <summary>
        /// A context on a new database of the stand-in, made from the schema that ships with 007.
        /// </summary>
        internal static MiveVikDataContext NewDatabase()
        {
            SqlServerConnection connection = new SqlServerConnection();
            using (var command = connection.CreateCommand())
            {
                // The schema script is read from the test output folder and run in one command.
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MiveVik.sql"));
                command.ExecuteNonQuery();
            }
            return new MiveVikDataContext(connection);
        }

        private static AccountAvatar NewAvatar(string name, int experience)
        {
            return new AccountAvatar { Name = name, SkinTextureIdentifier = "skin", Experience = experience, IsEnabled = true };
        }

        [Fact]
        public void TheContextInsertsQueriesUpdatesAndDeletesRowsAndFollowsAssociations()
        {
            using (MiveVikDataContext db = NewDatabase())
            {
                SystemAccount account = new SystemAccount { DeviceIdentifier = "device-1", Coins = 5, IsEnabled = true };
                db.SystemAccounts.InsertOnSubmit(account);
                db.SubmitChanges();
                // After SubmitChanges, the database has filled in the ID, PrivateKey and
                // CreatedDate.
                Assert.NotEqual(0, account.ID);
                Assert.NotEqual(Guid.Empty, account.PrivateKey);
                Assert.NotEqual(default(DateTime), account.CreatedDate);

                AccountAvatar avatar = NewAvatar("Zed", 10);
                // Adding through the account's set links the avatar. The next SubmitChanges
                // inserts it and writes the new coin count in the same call.
                account.AccountAvatars.Add(avatar);
                account.Coins = 9;
                db.SubmitChanges();

                // A second context has its own identity cache, so it loads rows from the database;
                // within it, the avatar's account is the same instance as the loaded account.
                using (MiveVikDataContext other = new MiveVikDataContext(db.Connection))
                {
                    SystemAccount loaded = other.SystemAccounts.First(a => a.DeviceIdentifier == "device-1");
                    Assert.Equal(9, loaded.Coins);
                    Assert.Equal("Zed", loaded.AccountAvatars.Single().Name);
                    Assert.Same(loaded, loaded.AccountAvatars.Single().SystemAccount);
                    // The filter on the related account's coins is part of the query: only account
                    // 9 has more than 5 coins.
                    Assert.Equal(account.ID, other.AccountAvatars.Where(v => v.SystemAccount.Coins > 5).Select(v => v.AccountID).Single());
                }

                db.AccountAvatars.DeleteOnSubmit(avatar);
                // Deleting the avatar leaves its account in place.
                db.SubmitChanges();
                Assert.Equal(0, db.AccountAvatars.Count());
                Assert.Equal(1, db.SystemAccounts.Count());
            }
        }

        [Fact]
        public void TheRoutinesComputeFromTheRows()
        {
            using (MiveVikDataContext db = NewDatabase())
            {
                // Ranks 1, 2 and 3 need 0, 100 and 500 experience. The current rank is the highest
                // one reached, so 499 gives 2 and 500 gives 3.
                db.ExecuteCommand("INSERT INTO [System].[Rank]([RequiredExperience]) VALUES ({0}), ({1}), ({2})", 0, 100, 500);
                Assert.Equal(2, db.GetCurrentRank(499));
                Assert.Equal(3, db.GetCurrentRank(500));

                SiteGender female = new SiteGender { Name = "Female" };
                SiteGender male = new SiteGender { Name = "Male" };
                // Inserting the avatar also inserts its new account through the reference.
                db.SiteGenders.InsertAllOnSubmit(new[] { female, male });
                AccountAvatar avatar = NewAvatar("Ada", 150);
                avatar.SystemAccount = new SystemAccount { DeviceIdentifier = "device-2", IsEnabled = true };
                db.AccountAvatars.InsertOnSubmit(avatar);
                db.SubmitChanges();
                // The routine also works inside a query: Ada's 150 experience gives rank 2.
                Assert.Equal(2, db.AccountAvatars.Select(a => db.GetCurrentRank(a.Experience)).Single());
                Assert.Equal("Ada", db.AccountAvatars.Where(a => db.GetCurrentRank(a.Experience) == 2).Select(a => a.Name).Single());

                db.ExecuteCommand("INSERT INTO [System].[NameType]([Name]) VALUES ('First'), ('Last')");
                // Female has one first name, and the only last name has a NULL gender, so every
                // generated female name is Ann Stone. A count of 0 gives no rows.
                db.ExecuteCommand("INSERT INTO [System].[NameBank]([GenderID], [NameTypeID], [Name]) VALUES ({0}, 1, 'Ann'), ({1}, 1, 'Bob'), (NULL, 2, 'Stone')", female.ID, male.ID);
                var names = db.GenerateRandomCharacterNames("Female", 3).Select(n => n.Name).ToList();
                Assert.Equal(new[] { "Ann Stone", "Ann Stone", "Ann Stone" }, names);
                Assert.Empty(db.GenerateRandomCharacterNames("Female", 0));

                // Luck is disabled and so never listed. The gear holds items 1 and 2: Power is 20
                // + 5 + 7 = 32 and Speed is 30 + 1 = 31. Base alone gives 20 and 30, and gear
                // alone gives 12 and 1.
                db.ExecuteCommand("INSERT INTO [System].[Attribute]([Name], [IsEnabled], [BaseValue]) VALUES ('Power', 1, 20), ('Speed', 1, 30), ('Luck', 0, 99)");
                db.ExecuteCommand("INSERT INTO [Store].[AttributeToItem]([ItemID], [AttributeID], [Value]) VALUES (1, 1, 5), (2, 1, 7), (2, 2, 1)");
                db.ExecuteCommand("INSERT INTO [Avatar].[Gear]([LockerID], [ItemID], [AvatarID]) VALUES (1, 1, {0}), (1, 2, {0})", avatar.ID);
                Func<bool, bool, string> list = (withBase, withGear) => string.Join(",",
                    db.ListAvatarAttributes(avatar.ID, withBase, withGear).Select(a => a.AttributeID + a.Name + "=" + a.Value));
                Assert.Equal("1Power=32,2Speed=31", list(true, true));
                Assert.Equal("1Power=20,2Speed=30", list(true, false));
                Assert.Equal("1Power=12,2Speed=1", list(false, true));
                // An avatar ID with no row gives an empty list.
                Assert.Empty(db.ListAvatarAttributes(avatar.ID + 1, true, true));
            }
        }

        [Fact]
        public void AnEntityGraphGoesToXmlAndBackWithoutItsUnloadedSets()
        {
            using (MiveVikDataContext db = NewDatabase())
            {
                SiteGender gender = new SiteGender { Name = "Male" };
                AccountAvatar avatar = NewAvatar("Max", 3);
                avatar.SiteGender = gender;
                avatar.SystemAccount = new SystemAccount { DeviceIdentifier = "device-3", IsEnabled = true };
                db.AccountAvatars.InsertOnSubmit(avatar);
                db.SubmitChanges();

                using (MiveVikDataContext other = new MiveVikDataContext(db.Connection))
                {
                    SiteGender loaded = other.SiteGenders.Single();
                    // The freshly loaded gender has not loaded its AccountAvatars, so that set is
                    // left out of the XML.
                    string xml = Serializer.SerializeLinqToXml(loaded);
                    Assert.Contains("<Name>Male</Name>", xml);
                    Assert.DoesNotContain("AccountAvatars", xml);

                    // Reading the set loads it, so the next serialization carries the avatar, and
                    // after deserializing the avatar points back to the new gender.
                    Assert.Single(loaded.AccountAvatars);
                    SiteGender back = Serializer.DeserializeLinqFromXml<SiteGender>(Serializer.SerializeLinqToXml(loaded));
                    Assert.Equal(gender.ID, back.ID);
                    Assert.Equal("Max", back.AccountAvatars.Single().Name);
                    Assert.Same(back, back.AccountAvatars.Single().SiteGender);
                }
            }
        }
    }
}
