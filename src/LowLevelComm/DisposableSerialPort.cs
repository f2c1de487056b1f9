/*
 * Wraps a SerialPort so that its underlying stream is finalized only after the port itself is
 * disposed. Open keeps a reference to BaseStream and suppresses its finalizer. Dispose closes the
 * port, disposes the base component, closes and disposes that stream, then re-registers it for
 * finalization, and it runs at most once per instance.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace LowLevelComm
{
    internal class DisposableSerialPort : SerialPort
    {
        // Registered and Suppresses the BaseStream

        private Stream m_SerialStream;

        public static string[] GetPortNames()
        {
            return SerialPort.GetPortNames();
        }

        #region " IDisposable Support "

        // To detect redundant calls

        private bool disposedValue;

        public DisposableSerialPort(string name) : base(name)
        {
            disposedValue = false;
        }

        // substitution for the open method

        new public void Open()
        {
            // Hides SerialPort.Open rather than overriding it, so only calls made through a
            // DisposableSerialPort reference capture the stream and suppress its finalizer.
            base.Open();
            m_SerialStream = this.BaseStream;
            GC.SuppressFinalize(m_SerialStream);
        }

        /// <summary>
        /// Also hides the inherited Dispose. Each step has its own try, so one failure does not
        /// skip the rest, and each error is recorded and then cleared in the Visual Basic
        /// ProjectData error state.
        /// </summary>
        public void Dispose()
        {
            if (!disposedValue)
            {
                try
                {
                    this.Close();
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    base.Dispose();
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                // These three stream steps are skipped when Open was never called, because
                // m_SerialStream is then null.
                try
                {
                    // called automatically anyway, calling twice safe
                    if (m_SerialStream is object)
                    {
                        m_SerialStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    // called automatically anyway, calling twice safe
                    if (m_SerialStream is object)
                    {
                        m_SerialStream.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    if (m_SerialStream is object)
                    {
                        // Undoes the GC.SuppressFinalize done in Open.
                        GC.ReRegisterForFinalize(m_SerialStream);
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                // Set even if every step failed, so later calls do nothing.
                disposedValue = true;
            }
        }

        #endregion
    }
}
