/*
 * Appends one timestamped line per call to a text log and fills in a default folder and file name
 * the first time they are needed. Componente resolves the path, then calls Limpa_Log, which
 * deletes the file once it reaches the size limit. Only after that does it open the file in append
 * mode, so a deleted log starts again with the new line.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;

namespace Log
{
    public class Logs
    {
        string caminho;
        string filename;

        /// <summary>
        /// Size limit in whole megabytes; zero is replaced by 3 during the first cleanup.
        /// </summary>
        long tamlogmb;

        public string Caminho
        {
            get
            {
                return caminho;
            }

            set
            {
                caminho = value;
            }
        }

        public string Filename
        {
            get
            {
                return filename;
            }

            set
            {
                filename = value;
            }
        }

        public long TamLogMb
        {
            get
            {
                return tamlogmb;
            }

            set
            {
                tamlogmb = value;
            }
        }

        public bool Componente(string Nome_Versao_Componente, string Metodo_Parametros, string Mensagem)
        {
            if (caminho == string.Empty || caminho == null)
            {
                // An empty or null folder falls back to the directory of the entry executable.
                caminho = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
            
            if (filename == string.Empty || filename == null)
            {
                // The name carries its own leading directory separator because it is joined to the
                // folder by plain concatenation, not Path.Combine.
                filename = Path.DirectorySeparatorChar + "Log_Componente.txt";
            }

            Limpa_Log();

            using (StreamWriter w = new StreamWriter(new FileStream(caminho + filename, FileMode.Append)))
            {
                w.WriteLine("App: " + AppDomain.CurrentDomain.FriendlyName + " | Componente: " + Nome_Versao_Componente + " | Estação: " + Environment.MachineName  + " | Data: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " | Método: " + Metodo_Parametros + " | Mensagem: " + Mensagem);
            }
            // Returns true whenever no exception escapes; failures surface as exceptions, not as
            // false.
            return true;
        }

        private void Limpa_Log()
        {
            bool dir = Directory.Exists(caminho);
            bool fl = File.Exists(caminho + filename);

            if (TamLogMb == 0)
            {
                TamLogMb = 3;
            }

            if (dir)
            {
                if (fl)
                {
                    long fileSize = (new FileInfo(caminho + filename)).Length;

                    // Integer division truncates, so with the default limit a 3,145,727-byte file
                    // gives 2 and is kept, while 3,145,728 bytes gives 3 and is deleted.
                    if (fileSize / 1048576 >= TamLogMb)
                    {
                        File.Delete(caminho + filename);
                    }
                }
            }
        }
    }
}
