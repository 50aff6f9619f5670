using RegisterGenerator;
using Xunit;

namespace MELROTOR.Tests
{
    /// <summary>
    /// The managed code functions of RegisterCode: hardware-id compression, the product code and its decoding.
    /// </summary>
    public class RegisterCodeTests
    {
        [Theory]
        [InlineData("ab12a", "ABPOLHZ", 'P')]          // 4 distinct characters: kept, upper-cased, digits mapped, padded
        [InlineData("BFEBFBFF000506E33340058474", "BETRWLH", 'M')]   // more than 8: every second one, mapped
        public void CompressKeepsDistinctCharactersAndPicksThePlatform(string hardId, string expected, char platform)
        {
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
            Assert.Equal("EHWUZOK4434M", code);
            RegisterCode.softwareIDdecoder(code.Substring(0, code.Length - 1), out decoded);
            Assert.Equal("BETRWLH1101", decoded);
            RegisterCode.Digital_decode("0123456789", out decoded);
            Assert.Equal("5678901234", decoded);
        }

        [Fact]
        public void DecryptRefusesACodeThatIsNotTwentyCharacters()
        {
            string id, time, hd, soft, module;
            Assert.False(RegisterCode.Decrypt("ABCD-1234", out id, out time, out hd, out soft, out module));
            Assert.Null(time);
            Assert.Null(hd);
        }
    }
}
