using System;
using System.IO;
using System.Threading;
using GppProxy;
using Xunit;

namespace GppProxy.Tests
{
    public class GppTests
    {
        static int WaitForCompletCode(Func<int> getCompletCode)
        {
            for (int i = 0; i < 500 && getCompletCode() == -1; i++)
            {
                Thread.Sleep(10);
            }
            return getCompletCode();
        }

        [Fact]
        public void FileChecksAnswerTheirOwnKindAndNoOther()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string bfile = Path.Combine(dir, "BSITEA07.123");
            string quark = Path.Combine(dir, "QSITEA07.123");
            string promark = Path.Combine(dir, "RSITEA07.123");
            string sirf = Path.Combine(dir, "track.sirf");
            string rinex = Path.Combine(dir, "site0010.07o");
            foreach (string path in new[] { bfile, quark, promark, rinex })
            {
                File.WriteAllText(path, "data");
            }
            File.WriteAllBytes(sirf, new byte[] { 0xA0, 0xA2, 0x00, 0x09 });

            Assert.Equal(0, Gpp.MCheckBfile(bfile));
            Assert.Equal(0, Gpp.MCheckQuarkfile(quark));
            Assert.Equal(0, Gpp.MCheckPromarkfile(promark));
            Assert.Equal(0, Gpp.MCheckSirffile(sirf));
            Assert.Equal(0, Gpp.MCheckObsFileExt(rinex));

            Assert.Equal(1, Gpp.MCheckBfile(sirf));
            Assert.Equal(1, Gpp.MCheckQuarkfile(bfile));
            Assert.Equal(1, Gpp.MCheckPromarkfile(quark));
            Assert.Equal(1, Gpp.MCheckSirffile(rinex));
            Assert.Equal(1, Gpp.MCheckObsFileExt(bfile));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FileChecksAnswerMinusOneForAMissingFile()
        {
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "BSITEA07.07o");

            Assert.Equal(-1, Gpp.MCheckBfile(missing));
            Assert.Equal(-1, Gpp.MCheckQuarkfile(missing));
            Assert.Equal(-1, Gpp.MCheckPromarkfile(missing));
            Assert.Equal(-1, Gpp.MCheckSirffile(missing));
            Assert.Equal(0, Gpp.MCheckObsFileExt(missing));
        }

        [Fact]
        public void PreProcStartsAndRunsAsync()
        {
            using (MDGPSPreProc preProc = new MDGPSPreProc())
            {
                Assert.True(preProc.Start());
                preProc.StartAsync();
                Assert.Equal(1, WaitForCompletCode(preProc.GetCompletCode));
            }
        }

        [Fact]
        public void DisposedPreProcFailsToStart()
        {
            MDGPSPreProc preProc = new MDGPSPreProc();
            preProc.Dispose();

            Assert.False(preProc.Start());
            preProc.StartAsync();
            Assert.Equal(0, WaitForCompletCode(preProc.GetCompletCode));
        }

        [Fact]
        public void DGPSProcessRunsAsync()
        {
            using (MDGPSProcess process = new MDGPSProcess())
            {
                Assert.Equal(-1, process.GetCompletCode());
                process.StartAsync();
                Assert.Equal(1, WaitForCompletCode(process.GetCompletCode));
            }
        }

        [Fact]
        public void GpsTimeKeepsWeekAndSecondsAndSubtracts()
        {
            using (MGpsTime a = new MGpsTime(1500, 100.5))
            using (MGpsTime b = new MGpsTime(1499, 604000.0))
            {
                Assert.True(a.IsValid());
                Assert.Equal(1500, a.Week);
                Assert.Equal(100.5, a.SecOfWeek);
                Assert.Equal(900.5, a - b);

                b.Set(-1, 0.0);
                Assert.False(b.IsValid());
            }
        }

        [Fact]
        public void ObservationCodesEqualOnBothCharacters()
        {
            MObservationCode l1ca = new MObservationCode('1', 'C');

            Assert.True(l1ca.op_Equality(new MObservationCode('1', 'C')));
            Assert.False(l1ca.op_Equality(new MObservationCode('1', 'P')));
            Assert.False(l1ca.op_Equality(new MObservationCode('2', 'C')));
        }
    }
}
