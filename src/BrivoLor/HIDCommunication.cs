using System;
using System.IO;
using System.Threading;
using HidSharp;

namespace BrivoLor
{
    /// <summary>
    /// The open keyboard: sends feature and output reports and reads its input reports on a
    /// background thread.
    /// </summary>
    public class HIDCommunication
    {
        /// <summary>
        /// The message Windows sends a window when a device is added or removed.
        /// </summary>
        public const int WM_DEVICECHANGE = 0x0219;

        public struct HidAttributes
        {
            /// <summary>
            /// The device's release number, shown as the firmware version.
            /// </summary>
            public int VersionNumber;
        }

        public HidAttributes DeviceAttributes;

        public readonly HidDevice Device;

        private readonly HidStream stream;
        private readonly int featureLength;
        private readonly int outputLength;
        private readonly object sendLock = new object();

        public HIDCommunication(HidDevice device, HidStream stream)
        {
            this.Device = device;
            this.stream = stream;
            this.stream.ReadTimeout = Timeout.Infinite;
            this.DeviceAttributes.VersionNumber = device.ReleaseNumberBcd;
            this.featureLength = device.GetMaxFeatureReportLength();
            this.outputLength = device.GetMaxOutputReportLength();
        }

        /// <summary>
        /// Sends buf as a feature report, padded to the device's report length. False when the
        /// write fails.
        /// </summary>
        public bool SetFeature(byte[] buf)
        {
            return Send(buf, featureLength, true);
        }

        /// <summary>
        /// Sends buf as an output report, padded to the device's report length. False when the
        /// write fails.
        /// </summary>
        public bool WriteFile(byte[] buf)
        {
            return Send(buf, outputLength, false);
        }

        private bool Send(byte[] buf, int length, bool feature)
        {
            byte[] report = new byte[Math.Max(length, buf.Length)];
            Array.Copy(buf, report, buf.Length);
            try
            {
                lock (sendLock)
                {
                    if (feature)
                    {
                        stream.SetFeature(report);
                    }
                    else
                    {
                        stream.Write(report);
                    }
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is ObjectDisposedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Hands each input report, report ID in byte 0, to onReport on a background thread, until
        /// the device is closed or unplugged.
        /// </summary>
        public void StartRead(Action<byte[]> onReport)
        {
            Thread reader = new Thread(() =>
            {
                byte[] buffer = new byte[Device.GetMaxInputReportLength()];
                try
                {
                    while (true)
                    {
                        int count = stream.Read(buffer, 0, buffer.Length);
                        byte[] report = new byte[count];
                        Array.Copy(buffer, report, count);
                        onReport(report);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is ObjectDisposedException)
                {
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        public void Close()
        {
            stream.Dispose();
        }
    }
}
