/*
 * Calls RegisterCode's static functions directly, with no state shared between tests. Compress
 * turns a hardware id into a short code and a platform letter. SoftwareGenarator and
 * SoftwareID_encode build codes that softwareIDdecoder turns back, and GetHardID, GetHardIDCom and
 * GetSerialnumber derive identifiers for the machine. Values that depend on the local machine
 * aren't fixed, so those tests compare results with each other instead of with literals, apart
 * from the hard id, which is checked against Encryption.MachineCode.
 */
using RegisterGenerator;
using Xunit;

namespace MELROTOR.Tests
{
    /// <summary>
    /// RegisterCode: hardware-id compression, the product code and its decoding, the machine fingerprint, and the
    /// native library's functions (its stand-in refuses every register code).
    /// </summary>
    public class RegisterCodeTests
    {
        [Theory]
        [InlineData("ab12a", "ABPOLHZ", 'P')]          // 4 distinct characters: kept, upper-cased, digits mapped, padded
        [InlineData("BFEBFBFF000506E33340058474", "BETRWLH", 'M')]   // more than 8: every second one, mapped
        public void CompressKeepsDistinctCharactersAndPicksThePlatform(string hardId, string expected, char platform)
        {
            // p must be assigned before it can be passed by ref; Compress overwrites it with the
            // platform letter.
            char p = ' ';
            string compressed;
            RegisterCode.Compress(hardId, out compressed, ref p);
            Assert.Equal(expected, compressed);
            Assert.Equal(platform, p);
        }

        [Fact]
        public void ProductCodeDecodesBackToHardIdIdentificationAndModule()
        {
            string code, decoded;
            RegisterCode.SoftwareGenarator("BETRWLH", 17, 1, 'M', out code);
            // The generated code ends with the platform letter 'M' passed in.
            Assert.Equal("EHWUZOK4434M", code);
            // The trailing platform letter is cut off before decoding; the decoded text begins
            // with the hard id given to the generator.
            RegisterCode.softwareIDdecoder(code.Substring(0, code.Length - 1), out decoded);
            Assert.Equal("BETRWLH1101", decoded);
        }

        [Fact]
        public void EncodingWrapsWithinEachRangeAndDecodesBack()
        {
            string code, decoded;
            RegisterCode.SoftwareID_encode("xyZ9a0", 'P', out code);
            // Each letter or digit moves three places within its own range and wraps at the end (x
            // to a, Z to C, 9 to 2, 0 to 3), and the platform letter is appended.
            Assert.Equal("abC2d3P", code);
            RegisterCode.softwareIDdecoder("abC2d3", out decoded);
            Assert.Equal("xyZ9a0", decoded);
            // Null input gives null output instead of an exception.
            RegisterCode.softwareIDdecoder(null, out decoded);
            Assert.Null(decoded);
        }

        [Fact]
        public void DigitDecodingShiftsDigitsOnly()
        {
            string decoded;
            RegisterCode.Digital_decode("0123456789Ab", out decoded);
            // Digits move five places with wrap-around (0 to 5, 5 to 0), while letters pass
            // through unchanged.
            Assert.Equal("5678901234Ab", decoded);
        }

        [Fact]
        public void DecryptRefusesACodeThatIsNotTwentyCharacters()
        {
            string id, time, hd, soft, module;
            // The code here has nine characters; on refusal the time and hard-id outputs stay
            // null.
            Assert.False(RegisterCode.Decrypt("ABCD-1234", out id, out time, out hd, out soft, out module));
            Assert.Null(time);
            Assert.Null(hd);
        }

        [Fact]
        public void HardIdIsThisMachinesProcessorThenDiskId()
        {
            Encryption.MachineCode machine = new Encryption.MachineCode();
            string id = RegisterCode.GetHardID();
            Assert.NotEqual("", id);
            // The id is the processor info followed by the disk id, both taken from this machine.
            Assert.Equal(machine.GetCInfo() + machine.GetHDid(), id);
        }

        [Fact]
        public void MachineIdentifierTakesTheDefaultForAnEmptyHardId()
        {
            string uuid = RegisterCode.GetHardIDCom("");
            // An empty hard id is treated as hardIDDefault, and this machine's real id must give a
            // different identifier.
            Assert.Equal(RegisterCode.GetHardIDCom(RegisterCode.hardIDDefault), uuid);
            Assert.NotEqual(uuid, RegisterCode.GetHardIDCom(RegisterCode.GetHardID()));
        }

        [Fact]
        public void SerialNumberFollowsTheMachineIdentifier()
        {
            string uuid = RegisterCode.GetHardIDCom("");
            string serial = RegisterCode.GetSerialnumber(uuid);
            Assert.NotEqual("", serial);
            // The same identifier always gives the same serial, and another hard id gives another
            // serial.
            Assert.Equal(serial, RegisterCode.GetSerialnumber(uuid));
            Assert.NotEqual(serial, RegisterCode.GetSerialnumber(RegisterCode.GetHardIDCom("BFEBFBFF000506E3")));
        }

        [Fact]
        public void RegisterCodeIsRefusedAndLeavesTheResultsUnset()
        {
            // Seeded with a marker so the test can see that the refused call doesn't write them.
            string expireDate = "none", hardIDcom = "none";
            int identification = 0, module = 0;
            string serial = RegisterCode.GetSerialnumber(RegisterCode.GetHardIDCom(""));
            // 0 means the register code was refused.
            Assert.Equal(0, RegisterCode.RegistCodeDec(serial, "ABCDE-FGHIJ-KLMNO-PQRST", ref expireDate, ref hardIDcom, ref identification, ref module));
            Assert.Equal("none", expireDate);
            Assert.Equal("none", hardIDcom);
        }
    }
}
