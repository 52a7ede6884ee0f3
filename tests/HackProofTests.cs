/*
 * Checks the HackProof value types. Values set through Set come back from Get, and the min-max int
 * clamps. A value changed without its hash makes Get throw SecurityException for every value
 * sharing its tag string, while other tags still read. Parallel tests are turned off for the
 * assembly, so tests that share the engine, the console and the environment variables run one
 * after another.
 */
using System;
using System.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HackProofTests
{
	[Fact]
	public void ValuesRoundTripThroughTheirMask()
	{
		var i = new HackProofInt(42, "HackProofTests.RoundTrip");
		var f = new HackProofFloat(1.5f, "HackProofTests.RoundTrip");
		var b = new HackProofBool(true, "HackProofTests.RoundTrip");
		i.Set(-7);
		f.Set(2.25f);
		b.Set(false);
		Assert.Equal(-7, i.Get());
		Assert.Equal(2.25f, f.Get());
		Assert.False(b.Get());
	}

	[Fact]
	public void MinMaxIntClampsAndAddReturnsTheChangeApplied()
	{
		var v = new HackProofMinMaxInt(0, 100, 50, "HackProofTests.MinMax");
		v.Set(150);
		Assert.Equal(100, v.Get());
		// Add returns the change actually applied: from 100, -30 gives 70; +500 is clamped at 100
		// and returns 30; -1000 is clamped at 0 and returns -100.
		Assert.Equal(-30, v.Add(-30));
		Assert.Equal(70, v.Get());
		Assert.Equal(30, v.Add(500));
		Assert.Equal(-100, v.Add(-1000));

		var big = new HackProofMinMaxInt(0, int.MaxValue, 2000000000, "HackProofTests.MinMax");
		// 2000000000 + 2000000000 does not fit in an int; the value clamps at int.MaxValue and Add
		// returns the 147483647 actually added.
		Assert.Equal(int.MaxValue - 2000000000, big.Add(2000000000));
		Assert.Equal(int.MaxValue, big.Get());
	}

	[Fact]
	public void AValueChangedWithoutTheHashMakesEveryGetOfItsTagThrow()
	{
		var a = new HackProofInt(1, "HackProofTests.Tamper");
		var other = new HackProofFloat(3f, "HackProofTests.Tamper");
		// Passing false sets the value without updating its hash, as a tampered value would look.
		a.Set(999, false);
		Assert.Throws<SecurityException>(() => a.Get());
		Assert.Throws<SecurityException>(() => other.Get());
		// GetUncheck reads the value without the hash check.
		Assert.Equal(999, a.GetUncheck());

		var untouched = new HackProofInt(5, "HackProofTests.OtherTag");
		Assert.Equal(5, untouched.Get());
	}

	[Fact]
	public void AValueNoLongerUsedIsFinalizedAndItsTagStillValidates()
	{
		var kept = new HackProofInt(3, "HackProofTests.Temporary");
		WeakReference dropped = Temporary();
		GC.Collect();
		// Collect, wait for finalizers, then collect again so the finalized object is reclaimed
		// and the weak reference goes dead.
		GC.WaitForPendingFinalizers();
		GC.Collect();
		Assert.False(dropped.IsAlive);
		Assert.Equal(3, kept.Get());
	}

	/// <summary>A value used once and dropped, tracked until it is finalized and collected.</summary>
	private static WeakReference Temporary()
	{
		// Built in its own method so no local in the test keeps the value alive; the weak
		// reference tracks it through finalization.
		return new WeakReference(new HackProofInt(4, "HackProofTests.Temporary"), true);
	}
}
