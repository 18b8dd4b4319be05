/*
 * Checks acStatus against its native status record. A new record reads as empty strings, zeros and
 * false. Message, the product number and log read back what was written. After Dispose, a second
 * Dispose returns quietly and reads throw.
 */
namespace DaldaTra.Tests
{
  using Xunit;

  public class acStatusTests
  {
    [Fact]
    public void MessageReadsBackAndOverLongTextLeavesItEmpty()
    {
      using (acStatus status = new acStatus()) {
        // 4095 chars and the terminator fill the 8192 bytes before ComputerID exactly.
        System.String longest = new System.String('m', 4095);
        status.Message = longest;
        Assert.Equal(longest, status.Message);
        status.Message = "Licence checked";
        Assert.Equal("Licence checked", status.Message);
        // 4096 chars need 8194 bytes with the terminator, two past the limit, so the copy fails:
        // Message reads empty and ComputerID stays untouched.
        status.Message = new System.String('x', 4096);
        Assert.Equal("", status.Message);
        Assert.Equal("", status.ComputerID);
      }
    }

    [Fact]
    public void NewRecordIsZeroedAndLogAndProductReadBack()
    {
      using (acStatus status = new acStatus()) {
        Assert.Equal("", status.Message);
        Assert.Equal("", status.ComputerID);
        Assert.Equal("", status.ActivationCode);
        Assert.Equal("", status.Ticket);
        Assert.Equal(0, status.Code);
        Assert.Equal(0, (int)status.AuthorizedProduct);
        Assert.Equal(0, status.EvaluationDaysLeft);
        Assert.Equal(0, status.EvaluationDaysTotal);
        Assert.False(status.log);
        status.log = true;
        status.AuthorizedProduct = (Authorizer2Products)3;
        Assert.True(status.log);
        Assert.Equal(3, (int)status.AuthorizedProduct);
        status.log = false;
        Assert.False(status.log);
      }
    }

    [Fact]
    public void DisposedStatusThrowsAndDisposesOnce()
    {
      acStatus status = new acStatus();
      status.Dispose();
      // The second Dispose is expected to return without throwing.
      status.Dispose();
      System.Exception e = Assert.Throws<System.Exception>(() => status.Message);
      Assert.Equal("The native status object has been released.", e.Message);
    }
  }
}
