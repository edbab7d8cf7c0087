// Lets the test project (assembly Tests) set IAP.answerPaid; nothing else can.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
