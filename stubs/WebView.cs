// Stand-in for the device's web view (a renderer, not rebuilt): loading a URL and showing or hiding, each printing one line.
using System;

public class WebView
{
	public void LoadURL (string url) { Console.WriteLine("WebView load " + url); }
	public void SetVisibility (bool visible) { Console.WriteLine(visible ? "WebView shown" : "WebView hidden"); }
}
