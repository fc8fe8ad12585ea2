/*
 * Checks that role enum members map to their description strings through GetDescription, and that
 * each product type classifier accepts its own codes and rejects the others.
 */
using IxveRix.Services.Sdk.Extensions;
using IxveRix.Services.Sdk.Services.Authorization;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // N3: enum descriptions and the product type codes.
    public class CodesTests
    {
        [Fact]
        public void DescriptionsAndProductTypeCodes()
        {
            Assert.Equal("3MAdmin", UserRole.ThreeMAdmin.GetDescription());
            Assert.Equal("HelixUser", UserRole.HelixUser.GetDescription());

            Assert.True(IxveRixCodes.ProductTypes.IsEarmuff(IxveRixCodes.ProductTypes.NeckBandEarmuffs));
            Assert.False(IxveRixCodes.ProductTypes.IsEarmuff(IxveRixCodes.ProductTypes.BandedEarplugs));
            // A null code is expected to return false rather than throw.
            Assert.False(IxveRixCodes.ProductTypes.IsEarmuff(null));
            // A bare string literal is accepted here, so the classifiers match plain code text as
            // well as the named constants.
            Assert.True(IxveRixCodes.ProductTypes.IsDisposableFoamEarplug("FOAMEARPLUGS"));
            Assert.False(IxveRixCodes.ProductTypes.IsDisposableFoamEarplug(IxveRixCodes.ProductTypes.PushToFitEarplugs));
            Assert.True(IxveRixCodes.ProductTypes.IsBandedProtector("BANDEDEARPLUGS"));
            Assert.False(IxveRixCodes.ProductTypes.IsBandedProtector(IxveRixCodes.ProductTypes.HardHatEarmuffs));
        }
    }
}
