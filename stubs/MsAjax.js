// Stand-in for the NuGet package Microsoft.AspNet.ScriptManager.MSAjax (not served here).
