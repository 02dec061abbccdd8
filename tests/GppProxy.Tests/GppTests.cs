/*
 * Runs xUnit tests against the Gpp proxy: static checks that sort files by kind, the
 * pre-processing and processing objects that run asynchronously, and the value wrappers for
 * antenna info, raw epoch data, file info, GPS time and observation codes. The asynchronous tests
 * share one polling helper that reads a completion code, where -1 means still running, 1 means
 * success and 0 means failure. Most wrappers are disposable and live in using blocks; one test
 * disposes before starting to see the failure path. The file-check tests write their inputs into a
 * fresh temporary directory.
 */
using System;
using System.IO;
using System.Threading;
using GppProxy;
using Xunit;

namespace GppProxy.Tests
{
    public class GppTests
    {
        /// <summary>
        /// Polls up to 500 times with 10 ms sleeps, about five seconds in all. It returns the last
        /// code whether or not the run finished, so a timeout shows up as a failed assertion
        /// against -1.
        /// </summary>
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
            // These four files hold the same text, so for the B, Q and R files the checks can only
            // tell them apart by name.
            foreach (string path in new[] { bfile, quark, promark, rinex })
            {
                File.WriteAllText(path, "data");
            }
            // The SiRF check is given a few binary bytes, while every other input is plain text.
            File.WriteAllBytes(sirf, new byte[] { 0xA0, 0xA2, 0x00, 0x09 });

            // 0 means the file exists and is of the kind being checked.
            Assert.Equal(0, Gpp.MCheckBfile(bfile));
            Assert.Equal(0, Gpp.MCheckQuarkfile(quark));
            Assert.Equal(0, Gpp.MCheckPromarkfile(promark));
            Assert.Equal(0, Gpp.MCheckSirffile(sirf));
            Assert.Equal(0, Gpp.MCheckObsFileExt(rinex));

            // 1 means the file exists but is of another kind; each file is crossed with one check
            // that should reject it.
            Assert.Equal(1, Gpp.MCheckBfile(sirf));
            Assert.Equal(1, Gpp.MCheckQuarkfile(bfile));
            Assert.Equal(1, Gpp.MCheckPromarkfile(quark));
            Assert.Equal(1, Gpp.MCheckSirffile(rinex));
            Assert.Equal(1, Gpp.MCheckObsFileExt(bfile));
            // The recursive delete only runs when every assertion passes, so a failing run leaves
            // the directory behind.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FileChecksAnswerMinusOneForAMissingFile()
        {
            // A random GUID folder makes sure the path does not exist.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "BSITEA07.07o");

            Assert.Equal(-1, Gpp.MCheckBfile(missing));
            Assert.Equal(-1, Gpp.MCheckQuarkfile(missing));
            Assert.Equal(-1, Gpp.MCheckPromarkfile(missing));
            Assert.Equal(-1, Gpp.MCheckSirffile(missing));
            // Unlike the other checks, this one gives no -1 for a missing file: a .07o name yields
            // 0 here, while the existing .123 file above yields 1.
            Assert.Equal(0, Gpp.MCheckObsFileExt(missing));
        }

        [Fact]
        public void PreProcStartsAndRunsAsync()
        {
            using (MDGPSPreProc preProc = new MDGPSPreProc())
            {
                // Start answers synchronously. StartAsync then sets the completion code that the
                // helper polls.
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

            // After Dispose, Start returns false and the async run ends with 0 rather than hanging
            // at -1.
            Assert.False(preProc.Start());
            preProc.StartAsync();
            Assert.Equal(0, WaitForCompletCode(preProc.GetCompletCode));
        }

        [Fact]
        public void DGPSProcessRunsAsyncWithBaseAndRoverAntennas()
        {
            using (MDGPSProcess process = new MDGPSProcess())
            using (MDGPSAntInfo antInfo = new MDGPSAntInfo())
            {
                antInfo.SetAntModel("ASH700936D_M");
                // One antenna object serves both receivers; the rover call also uses the overload
                // that takes a PCV type.
                process.SetAntInfo(MDGpsRcvr.DGPS_RCVR_BASE, antInfo);
                process.SetAntInfo(MDGpsRcvr.DGPS_RCVR_ROVER, antInfo, MDGPSAntPCVType.DGPS_ABSOLUTE_PCV);
                // Before any start the code is already -1, the same value the helper treats as not
                // finished.
                Assert.Equal(-1, process.GetCompletCode());
                process.StartAsync();
                Assert.Equal(1, WaitForCompletCode(process.GetCompletCode));
            }
        }

        [Fact]
        public void AntennaInfoKeepsModelAndGridsCopiesAndClears()
        {
            using (MDGPSAntInfo antInfo = new MDGPSAntInfo())
            using (MDGPSAntInfo copy = new MDGPSAntInfo())
            {
                antInfo.SetAntModel("ASH700936D_M");
                antInfo.SetRadiusOffset(0.1905, 0.0345);
                antInfo.SetZenithGrid(0.0, 90.0, 5.0);
                Assert.Equal("ASH700936D_M", antInfo.GetAntModel());
                Assert.Equal(0.1905, antInfo.GetRadius());
                Assert.Equal(0.0345, antInfo.GetOffsetSHMP());
                // The azimuth flag stays off until SetAzimuthGrid is called, even with a zenith
                // grid set.
                Assert.False(antInfo.IsAzimuth());
                antInfo.SetAzimuthGrid(5.0);
                Assert.True(antInfo.IsAzimuth());

                // The copy is taken before Clear. The later asserts show the copy keeps its own
                // model, offset and azimuth flag.
                copy.SetAntInfo(antInfo);
                antInfo.Clear();
                Assert.Equal("", antInfo.GetAntModel());
                Assert.Equal(0.0, antInfo.GetRadius());
                Assert.False(antInfo.IsAzimuth());
                Assert.Equal("ASH700936D_M", copy.GetAntModel());
                Assert.Equal(0.0345, copy.GetOffsetSHMP());
                Assert.True(copy.IsAzimuth());
            }
        }

        [Fact]
        public void RawDataKeepsFieldsTimeAndSatelliteSlots()
        {
            using (MGpsRawData rawData = new MGpsRawData())
            using (MGpsTime time = new MGpsTime(1500, 250.0))
            {
                // Each read of rcvTime hands back a new disposable MGpsTime, so every read is
                // disposed.
                using (MGpsTime unset = rawData.rcvTime)
                {
                    Assert.False(unset.IsValid());
                }
                rawData.rcvTime = time;
                rawData.navX = 4027881.5;
                rawData.pdop = 17;
                rawData.numSats = 2;
                rawData.bIsValidClock = true;
                using (MGpsTime rcvTime = rawData.rcvTime)
                {
                    Assert.Equal(1500, rcvTime.Week);
                    Assert.Equal(250.0, rcvTime.SecOfWeek);
                }
                Assert.Equal(4027881.5, rawData.navX);
                Assert.Equal(17, rawData.pdop);
                Assert.Equal(2, rawData.numSats);
                Assert.True(rawData.bIsValidClock);
                // Setting pdop does not set its validity flag.
                Assert.False(rawData.bIsValidPdop);

                MGpsSatData satData = rawData[3];
                satData.AddSlot((int)MDataType.L1P);
                // Adding the same data type twice keeps a single slot.
                satData.AddSlot((int)MDataType.L1P);
                Assert.Equal(1, satData.slotSize);
                Assert.NotNull(satData.GetSlot((int)MDataType.L1P));
                Assert.Null(satData.GetSlot((int)MDataType.L2P));
                Assert.NotNull(satData.GetSlotByNumber(0));
                Assert.Null(satData.GetSlotByNumber(1));
                // A new slot holds no valid range or phase yet.
                Assert.False(satData.IsRangeValid((int)MDataType.L1P));
                Assert.False(satData.IsPhaseValid((int)MDataType.L1P));

                // After this assignment, invalidating satData leaves rawData[4] with its slot.
                rawData[4] = satData;
                satData.MInvalidate();
                Assert.Equal(0, satData.slotSize);
                Assert.Equal(1, rawData[4].slotSize);
                Assert.NotNull(rawData[4].GetSlot((int)MDataType.L1P));
            }
        }

        [Fact]
        public void FileInfoKeepsCountersAndSatelliteList()
        {
            using (MDGPSFileInfo fileInfo = new MDGPSFileInfo())
            {
                Assert.Equal(0, fileInfo.invalidEpoch);
                fileInfo.invalidEpoch = 3;
                fileInfo.warning2PQ = 4;
                fileInfo.numberSvAvailable = 2;
                fileInfo[0] = 5;
                // Indices 0 and 96 are both usable, matching the 97-entry satellite list.
                fileInfo[96] = 1;
                Assert.Equal(3, fileInfo.invalidEpoch);
                Assert.Equal(4, fileInfo.warning2PQ);
                Assert.Equal(2, fileInfo.numberSvAvailable);
                Assert.Equal(5, fileInfo[0]);
                Assert.Equal(1, fileInfo[96]);
                Assert.Equal(0, fileInfo.warning2LL);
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
                // Week 1499 is one week earlier: 604800 + 100.5 - 604000 = 900.5 seconds.
                Assert.Equal(900.5, a - b);

                // A negative week makes the time invalid.
                b.Set(-1, 0.0);
                Assert.False(b.IsValid());
            }
        }

        [Fact]
        public void ObservationCodesEqualOnBothCharacters()
        {
            MObservationCode l1ca = new MObservationCode('1', 'C');

            // op_Equality is called as an instance method. Codes are equal only when both
            // characters match.
            Assert.True(l1ca.op_Equality(new MObservationCode('1', 'C')));
            Assert.False(l1ca.op_Equality(new MObservationCode('1', 'P')));
            Assert.False(l1ca.op_Equality(new MObservationCode('2', 'C')));
        }
    }
}
