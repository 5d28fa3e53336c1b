/*
 * Reads a folder, a file name and a megabyte size limit from the first three arguments, logs every
 * later argument as an entry, then prints the joined path.
 */
using System;

namespace Log
{
    class Program
    {
        static void Main(string[] args)
        {
            Logs log = new Logs();
            log.Caminho = args[0];
            log.Filename = args[1];
            log.TamLogMb = long.Parse(args[2]);

            for (int i = 3; i < args.Length; i++)
            {
                log.Componente("Example", "Main", args[i]);
            }
            Console.WriteLine(log.Caminho + log.Filename);
        }
    }
}
