namespace DaldaTra
{
  /// <summary>
  /// A product number of the native library, kept in the status record as an int.
  /// </summary>
  public enum Authorizer2Products
  {
  }
}
