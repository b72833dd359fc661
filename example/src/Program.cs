/*
 * Command-line run through the client library. It checks for three arguments, logs in, opens the
 * first project center whose Type is Root, creates a project there and an elevation in that
 * project, and writes the elevation's parts list to standard output. It exits with 2 on wrong
 * usage and with 1 on any exception, whose message goes to standard error; otherwise it exits with
 * 0.
 */
using System;
using System.IO;
using System.Linq;

using Telmelia.Lk.Api.Core;
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Example
{
    /// <summary>
    /// Logs in, creates a project in the root project center and an elevation in it, and prints
    /// what came back: Example USER PASSWORD PROJECTNAME
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: Example USER PASSWORD PROJECTNAME");
                return 2;
            }

            try
            {
                // First throws when no info has Type Root. That exception reaches the catch below
                // and gives exit code 1.
                using (var login = new LoginScopeFactory().Login("Api", args[0], args[1]))
                using (var center = login.GetProjectCenter(login.Infos.First(info => info.Type == ProjectType.Root)))
                {
                    var projectInfo = center.CreateLkProject(args[2]);
                    // CreatedDate is taken as UTC ticks, and format u prints it as yyyy-MM-dd
                    // HH:mm:ssZ; for example, 0 ticks prints 0001-01-01 00:00:00Z.
                    Console.WriteLine("Project {0} ({1}), created {2:u}",
                        projectInfo.Name, projectInfo.LkProjectGuid, new DateTime((long) projectInfo.CreatedDate, DateTimeKind.Utc));

                    using (var project = center.GetProject(projectInfo))
                    {
                        var elementType = login.GetAvailableElementTypes()[0];
                        var elevationInfo = project.CreateLkElevation(project.GetNextPositionNumber(), elementType, "Example", 2, false);
                        Console.WriteLine("Elevation {0} ({1}): {2} x {3}, amount {4}, created by {5}",
                            elevationInfo.Name, elementType.ElementTypeName, elevationInfo.Width, elevationInfo.Height,
                            elevationInfo.Amount, elevationInfo.CreatedByUser);

                        // The nested usings dispose the innermost first: reader, elevation,
                        // project, center, then login. Because they sit inside the try, an
                        // exception from any Dispose also ends in exit code 1.
                        using (var elevation = project.GetElevation(elevationInfo))
                        using (var partsList = new StreamReader(elevation.GetPartsList()))
                        {
                            Console.Write(partsList.ReadToEnd());
                        }
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
