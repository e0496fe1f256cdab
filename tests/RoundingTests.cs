/*
 * Checks that ApiWrapper and TestLib round integer division half up.
 */
using Lorrerio.NFPDrv;
using NFPDrv;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RoundingTests
{
    [Fact]
    public void RoundsHalfUpAtTheBoundary()
    {
        ApiWrapper api = new ApiWrapper();
        // 1499/1000 is 1.499 and stays 1, while 1500/1000 is exactly 1.5 and goes up to 2.
        Assert.Equal(1, api.RoundedDiv1000(1499));
        Assert.Equal(2, api.RoundedDiv1000(1500));
        Assert.Equal(2, api.RoundedDiv100(249));
        Assert.Equal(3, api.RoundedDiv100(250));
        Assert.Equal(2, new TestLib().RoundedDiv1000(1500));
        Assert.Equal(1, new TestLib().RoundedDiv1000(1499));
    }
}
