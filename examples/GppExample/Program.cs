/*
 * For each command-line path, prints the results of five Gpp format checks, then runs an
 * MDGPSPreProc with Start and StartAsync and polls until its completion code leaves -1.
 */
using System;
using System.Threading;
using GppProxy;

namespace GppExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            foreach (string path in args)
            {
                Console.WriteLine("{0}: B-file {1}, RINEX obs {2}, Quark {3}, SiRF {4}, ProMark {5}", path,
                    Gpp.MCheckBfile(path), Gpp.MCheckObsFileExt(path), Gpp.MCheckQuarkfile(path),
                    Gpp.MCheckSirffile(path), Gpp.MCheckPromarkfile(path));
            }

            using (MDGPSPreProc preProc = new MDGPSPreProc())
            {
                Console.WriteLine("Start: {0}", preProc.Start());
                preProc.StartAsync();
                // A code of -1 means the asynchronous run is still pending, and the 10 ms sleep
                // keeps this wait from spinning.
                while (preProc.GetCompletCode() == -1)
                {
                    Thread.Sleep(10);
                }
                Console.WriteLine("StartAsync completed with code {0}", preProc.GetCompletCode());
            }
        }
    }
}
