namespace PureMVC.Patterns { }
