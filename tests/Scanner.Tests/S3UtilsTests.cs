using System;
using CalvaTro;
using Xunit;

namespace Scanner.Tests
{
    // These paths return before any S3 call: no server is reached.
    public class S3UtilsTests
    {
        [Theory]
        [InlineData("TOUCHSTONE-PRO", "CWAVES-ABCDE-12345")]
        [InlineData("WIFISURVEYOR", "IMD-ABCDE-12345")]
        public void KeyOfAnotherProduct_IsRefused(string strProductId, string strKey)
        {
            LicenseErrorCode eCode = S3Utils.yesused_ValidateLicenseKeyV2(strProductId, strKey, "user@example.com", false, Guid.NewGuid().ToString());

            Assert.Equal(LicenseErrorCode.PoorlyFormattedLicenseKey, eCode);
        }

        [Fact]
        public void Offline_KeyOfAnotherMachine_IsRefused()
        {
            string strThisMachine = Guid.NewGuid().ToString();
            string strOtherMachine = Guid.NewGuid().ToString();

            LicenseErrorCode eGuidKey = S3Utils.yesused_ValidateLicenseKeyV2("TOUCHSTONE-PRO", "TCHPRO-GUID-" + S3Utils.Reverse(strOtherMachine), "user@example.com", false, strThisMachine);
            LicenseErrorCode ePlainKey = S3Utils.yesused_ValidateLicenseKeyV2("TOUCHSTONE-PRO", "TCHPRO-ABCDE-12345", "user@example.com", false, strThisMachine);

            Assert.Equal(LicenseErrorCode.InvalidMachineId, eGuidKey);
            Assert.Equal(LicenseErrorCode.NoInternetConnection, ePlainKey);
        }
    }
}
