/*
 * Checks what Logs.Componente writes to disk: entry format and order, the default file beside the
 * entry assembly, and removal of an existing file once it reaches the size limit. Each test cleans
 * up its files in a finally block, and the first also restores the culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace Log
{
    public class LogsTests
    {
        [Fact]
        public void WritesEntries()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            string dir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                // German culture separates dates with dots, so the slash pattern below only
                // matches if the entry date ignores the current culture.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Logs log = new Logs();
                log.Caminho = dir;
                log.Filename = "/t.log";
                Assert.True(log.Componente("c", "m", "um"));
                Assert.True(log.Componente("c", "m", "dois"));

                // Escaping keeps dots or other regex characters in the app or machine name
                // literal.
                string entry = "App: " + Regex.Escape(AppDomain.CurrentDomain.FriendlyName) + " \\| Componente: c \\| Estação: " + Regex.Escape(Environment.MachineName)
                    + " \\| Data: \\d\\d/\\d\\d/\\d{4} \\d\\d:\\d\\d:\\d\\d \\| Método: m \\| Mensagem: ";
                // The anchors and \r?\n require exactly these two entries, in call order, with
                // either line ending.
                Assert.Matches("^" + entry + "um\\r?\n" + entry + "dois\\r?\n$", File.ReadAllText(dir + "/t.log"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DefaultsToEntryAssemblyFolder()
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Log_Componente.txt");
            Logs log = new Logs();
            try
            {
                Assert.True(log.Componente("c", "m", "um"));
                Assert.Equal(path, log.Caminho + log.Filename);
                Assert.EndsWith("Mensagem: um", File.ReadAllText(path).TrimEnd());
            }
            finally
            {
                File.Delete(log.Caminho + log.Filename);
            }
        }

        [Theory]
        [InlineData(1, 1048576, 1)]
        [InlineData(1, 1048575, 2)]
        [InlineData(0, 3145728, 1)]
        public void DeletesLogAtSizeLimit(long mb, int bytes, int lines)
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Logs log = new Logs();
                log.Caminho = dir;
                log.Filename = "/t.log";
                log.TamLogMb = mb;
                // The file holds exactly the given number of bytes. 1048576 equals the 1 MB limit,
                // so the file is removed and only the new entry remains. 1048575 is kept, giving
                // two lines. A zero limit is expected to become 3, so the 3 MB file is removed.
                File.WriteAllText(dir + "/t.log", new string('x', bytes - 1) + "\n");

                Assert.True(log.Componente("c", "m", "um"));
                Assert.Equal(lines, File.ReadAllLines(dir + "/t.log").Length);
                Assert.Equal(mb == 0 ? 3 : mb, log.TamLogMb);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
