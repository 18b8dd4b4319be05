// Usage: dotnet run --project example -- MESSAGE [PRODUCT] [LOG]
DaldaTra.acStatus status = new DaldaTra.acStatus();
status.Message = args[0];
// The second argument, when given, is parsed as the int product number; without it the product is
// 0, and text that is not a number throws FormatException.
status.AuthorizedProduct = (DaldaTra.Authorizer2Products)(args.Length > 1 ? System.Int32.Parse(args[1]) : 0);
// log is true only when a third argument exists and parses as true; Boolean.Parse accepts either
// word in any letter case and throws on other text.
status.log = args.Length > 2 && System.Boolean.Parse(args[2]);
System.Console.WriteLine("Message: " + status.Message);
System.Console.WriteLine("ComputerID: " + status.ComputerID);
System.Console.WriteLine("ActivationCode: " + status.ActivationCode);
System.Console.WriteLine("Ticket: " + status.Ticket);
System.Console.WriteLine("Code: " + status.Code);
System.Console.WriteLine("AuthorizedProduct: " + status.AuthorizedProduct);
System.Console.WriteLine("EvaluationDaysLeft: " + status.EvaluationDaysLeft);
System.Console.WriteLine("EvaluationDaysTotal: " + status.EvaluationDaysTotal);
System.Console.WriteLine("log: " + status.log);
status.Dispose();
try {
  System.Console.WriteLine("Message: " + status.Message);
}
catch (System.Exception e) {
  System.Console.WriteLine("After Dispose: " + e.Message);
}
