using System; using Xunit; using Xunit.Abstractions;
public class Probe { ITestOutputHelper o; public Probe(ITestOutputHelper o){this.o=o;}
 [Fact] public void P(){ o.WriteLine(System.Windows.Forms.Application.ExecutablePath); o.WriteLine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)); o.WriteLine(Environment.GetEnvironmentVariable("DISPLAY")+"|"+Environment.GetEnvironmentVariable("MONO_IOMAP")); o.WriteLine(AppDomain.CurrentDomain.BaseDirectory);} }
