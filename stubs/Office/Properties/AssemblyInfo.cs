// The Redemption stand-in works on the Outlook stand-in's mailbox.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Redemption")]
