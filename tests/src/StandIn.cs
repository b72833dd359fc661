using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

using Telmelia.Lk.Api.Core;
using Telmelia.Lk.Api.Service.DC;
using Xunit;

// CoreObjectRegistry is a plain Dictionary without locking: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telmelia.Lk.Api.Tests
{
    /// <summary>Starts the stand-in of the LK program's API service under mono once for the run.</summary>
    public sealed class StandInFixture : IDisposable
    {
        private readonly Process _process;

        public StandInFixture()
        {
            // The path is four levels above the test output folder, then stubs/LkService/bin.
            var bin = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "stubs", "LkService", "bin"));
            // The build output is searched in every subfolder and the most recently written
            // LkService.exe is used; First throws when none exists.
            var exe = Directory.GetFiles(bin, "LkService.exe", SearchOption.AllDirectories).OrderByDescending(File.GetLastWriteTimeUtc).First();
            _process = Process.Start(new ProcessStartInfo("mono", exe) { RedirectStandardOutput = true });
            // Polls every 200 ms for up to 60 seconds. Once the deadline passes or the process has
            // exited, the filter no longer matches and the SocketException escapes the
            // constructor, failing the collection.
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                try
                {
                    using (new TcpClient("localhost", 5777))
                    {
                        return;
                    }
                }
                catch (SocketException) when (DateTime.UtcNow < deadline && !_process.HasExited)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public void Dispose()
        {
            // Waiting after Kill leaves the process gone before the run ends.
            _process.Kill();
            _process.WaitForExit();
        }
    }

    /// <summary>
    /// The name must match the Collection attribute on the test classes, so xUnit creates a single
    /// fixture for all of them.
    /// </summary>
    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }

    public abstract class StandInTests
    {
        protected static LoginScope Login() => new LoginScopeFactory().Login("Api", "tester", "secret");

        protected static ProjectCenter Root(LoginScope login) => login.GetProjectCenter(login.Infos.First(info => info.Type == ProjectType.Root));

        protected static string NewName() => "P-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The name is the project's next position number, so calls in a row yield "1", "2", …; the
        /// first offered element type is used.
        /// </summary>
        protected static ElevationInfo NewElevation(LoginScope login, Project project, double amount = 2) =>
            project.CreateLkElevation(project.GetNextPositionNumber(), login.GetAvailableElementTypes()[0], "Test", amount, false);

        /// <summary>Builds a type whose constructor is internal to the library.</summary>
        protected static T Internal<T>(params object[] arguments) =>
            (T) Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null, arguments, null);
    }
}
