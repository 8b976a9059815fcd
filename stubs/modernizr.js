// Stand-in for the NuGet package Modernizr (not served here).
