/*
 * Round-trip tests for Serializer: plain XML of an object with public fields, and the LINQ-to-XML
 * pair for data contracts. They also check that deserializing a root written for one contract name
 * as another type is refused.
 */
using System.Runtime.Serialization;
using MiveVik.Common.Serialization;
using Xunit;

namespace MiveVik.Common.Serialization.Tests
{
    /// <summary>
    /// Public fields with no contract, written as elements such as Points.
    /// </summary>
    public class Score
    {
        public string Name;
        public int Points;
    }

    /// <summary>
    /// The contract name Score becomes the root the XML is written under.
    /// </summary>
    [DataContract(Name = "Score")]
    public class ContractScore
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public int Points { get; set; }
    }

    /// <summary>
    /// A different contract name, so its expected root does not match XML written for
    /// ContractScore.
    /// </summary>
    [DataContract(Name = "Other")]
    public class OtherContract
    {
        [DataMember] public int Points { get; set; }
    }

    public class SerializerTests
    {
        [Fact]
        public void SerializeThenDeserializeGivesTheObjectBack()
        {
            string xml = Serializer.Serialize(new Score { Name = "kick", Points = 50 });
            Assert.Contains("<Points>50</Points>", xml);
            Score back = Serializer.Deserialize<Score>(xml);
            Assert.Equal("kick", back.Name);
            Assert.Equal(50, back.Points);
        }

        [Fact]
        public void LinqToXmlRoundTripsADataContract()
        {
            string xml = Serializer.SerializeLinqToXml(new ContractScore { Name = "mole", Points = 20 });
            ContractScore back = Serializer.DeserializeLinqFromXml<ContractScore>(xml);
            Assert.Equal("mole", back.Name);
            Assert.Equal(20, back.Points);
        }

        [Fact]
        public void LinqFromXmlRefusesARootOfAnotherType()
        {
            string xml = Serializer.SerializeLinqToXml(new ContractScore { Name = "mole", Points = 20 });
            // The root name check fails with a SerializationException rather than giving back an
            // empty object.
            Assert.Throws<SerializationException>(() => Serializer.DeserializeLinqFromXml<OtherContract>(xml));
        }
    }
}
