// Stand-in for the NuGet package Microsoft.AspNet.ScriptManager.WebForms (not served here).
