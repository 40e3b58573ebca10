/*
 * Checks NumberFormatter.format under the invariant culture. Values below a million get comma
 * grouping, and larger ones a suffix with two decimals, which are dropped when the value is whole.
 */
using System.Globalization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NumberFormatterTests {
	[Fact]
	public void SuffixesAndGrouping() {
		// NumberFormatter.clean assumes a period for decimals.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal("0", NumberFormatter.format(0L));
		Assert.Equal("999,999", NumberFormatter.format(999999L));
		Assert.Equal("1 M", NumberFormatter.format(1000000L));
		Assert.Equal("2.50 B", NumberFormatter.format(2500000000L));
		Assert.Equal("1.23 T", NumberFormatter.format(1234000000000L));
		Assert.Equal("6 T", NumberFormatter.format(6000000000000L));
	}
}
