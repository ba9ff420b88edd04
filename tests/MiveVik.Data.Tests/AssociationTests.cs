/*
 * Tests of the LINQ to SQL entity associations. Setting a reference on one side updates the other
 * side's set and the foreign key. Changing a set updates the reference and key on its members.
 * Once a reference has been assigned, the key cannot be set by itself.
 */
using System.Collections.Generic;
using System.Data.Linq;
using Xunit;

namespace MiveVik.Data.Tests
{
    public class AssociationTests
    {
        [Fact]
        public void BothSidesStayInStepAndRaiseTheirEvents()
        {
            AccountAvatar avatar = new AccountAvatar { ID = 7 };
            AvatarGear gear = new AvatarGear();
            List<string> changed = new List<string>();
            int changing = 0;
            gear.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            gear.PropertyChanging += (s, e) => changing++;

            // Assigning the reference adds the gear to the avatar's set and copies ID 7 into
            // AvatarID. It raises one changing and one changed event, the latter for AccountAvatar
            // only.
            gear.AccountAvatar = avatar;
            Assert.Contains(gear, avatar.AvatarGears);
            Assert.Equal(7, gear.AvatarID);
            Assert.Equal(new[] { "AccountAvatar" }, changed);
            Assert.Equal(1, changing);

            SystemRank rank = new SystemRank { ID = 3 };
            // Adding to the rank's set sets the avatar's reference and RankID 3; removing it sets
            // them back to null and 0.
            rank.AccountAvatars.Add(avatar);
            Assert.Same(rank, avatar.SystemRank);
            Assert.Equal(3, avatar.RankID);
            rank.AccountAvatars.Remove(avatar);
            Assert.Null(avatar.SystemRank);
            Assert.Equal(0, avatar.RankID);

            StoreAttributeToItem link = new StoreAttributeToItem { SystemAttribute = new SystemAttribute { ID = 4 } };
            Assert.Equal(4, link.AttributeID);
            Assert.Same(link, link.SystemAttribute.StoreAttributeToItems[0]);
        }

        [Fact]
        public void AKeyBehindALoadedOrAssignedReferenceCannotBeSetAlone()
        {
            AvatarGear gear = new AvatarGear { AvatarID = 1 };
            // Assigning the reference, even to null, zeroes AvatarID. The reference now counts as
            // assigned, so writing the key alone throws.
            gear.AccountAvatar = null;
            Assert.Equal(0, gear.AvatarID);
            Assert.Throws<ForeignKeyReferenceAlreadyHasValueException>(() => gear.AvatarID = 2);
        }
    }
}
