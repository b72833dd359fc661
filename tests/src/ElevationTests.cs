/*
 * Exercises an elevation opened in a fresh project: its thumbnail, drawing, GDZ and parts list
 * outputs, parameter changes and the new versions they produce, its edit modes, and its instances.
 * Each test builds login, root, project and elevation in that order with using declarations, so
 * they close in reverse. The expected texts come from the service's answers for an elevation of
 * 1000 by 1200.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Telmelia.Lk.Api.Core;
using Telmelia.Lk.Api.Service.DC;
using Xunit;

namespace Telmelia.Lk.Api.Tests
{
    [Collection("StandIn")]
    public class ElevationTests : StandInTests
    {
        [Fact]
        public void Output_AnswersThumbnailDrawingGdzAndPartsList()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));
            using var elevation = project.GetElevation(NewElevation(login, project));
            // Format, view and parameters are echoed in the thumbnail text, which is how the test
            // sees they were passed through.
            var settings = new GraphicSettings { Format = "PNG", View = View.Inside, Parameters = new Dictionary<string, string> { { "Scale", "10" } } };
            var thumbnail = new MemoryStream();
            var gdz = new MemoryStream();

            elevation.GetThumbnail(thumbnail, settings);
            elevation.GetGdz(gdz, new GdzSettings());

            // Read does not rewind, so these texts are only found if GetThumbnail and GetGdz leave
            // their streams at position zero.
            Assert.Equal("Thumbnail of elevation 1: 1000 x 1200, format PNG, view Inside, parameters Scale=10", Read(thumbnail));
            Assert.StartsWith("Drawing of elevation 1", Read(elevation.GetDrawing(settings)));
            Assert.Contains("<PositionNumber>1</PositionNumber>", Read(gdz));
            // The frame figure follows twice the sum of width and height: 2 × (1000 + 1200) = 4400
            // here, and 2 × (1500 + 1200) = 5400 after Width is set below.
            Assert.Contains("Frame;4400;2;8800", Read(elevation.GetPartsList()));
        }

        [Fact]
        public void SetParameter_PutsTheNewVersionIntoTheElevationAndTheProject()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));
            var before = NewElevation(login, project);
            using var elevation = project.GetElevation(before);

            // SetParameter returns the elevation's new info, whose version guid differs from the
            // one given at creation.
            var info = elevation.SetParameter("Width", 1500.0);
            // A second change is made on top of the first, so both must show on CoreInfo
            // afterwards.
            elevation.SetParameter("StatusId", ElevationStatus.Released);

            Assert.NotEqual(before.LkVersionGuid, info.LkVersionGuid);
            Assert.Equal(1500, ((ElevationInfo) elevation.CoreInfo).Width);
            Assert.Equal(ElevationStatus.Released, ((ElevationInfo) elevation.CoreInfo).StatusId);
            // The project's list holds an info equal to the updated one, so the project sees the
            // new version without being reopened.
            Assert.Contains(elevation.CoreInfo, project.Infos);
            Assert.Contains("Frame;5400", Read(elevation.GetPartsList()));
        }

        [Fact]
        public void GetAvailableElevationEditModes_ListsTheModes()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));
            using var elevation = project.GetElevation(NewElevation(login, project));

            Assert.Equal(new[] { "Geometry", "Surfaces" }, elevation.GetAvailableElevationEditModes().Select(m => m.EditModeName));
        }

        [Fact]
        public void Instances_FollowTheAmountAndOpen()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));
            // The elevation is made with 3 as the last argument, which the count below reports as
            // its amount.
            using var elevation = project.GetElevation(NewElevation(login, project, 3));

            using (var instance = elevation.GetElevationInstance(elevation.Infos[0]))
            {
                // An opened instance reports the very elevation object it came from as its Parent.
                Assert.Same(elevation, instance.Parent);
            }

            Assert.Equal(3, elevation.ElevationInstanceAmount());
            // Lowering Amount to 1 changes ElevationInstanceAmount but not Infos, which still
            // lists three instances even after a refresh.
            elevation.SetParameter("Amount", 1.0);
            elevation.RefreshInfos();
            Assert.Equal(3, elevation.Infos.Count);
            Assert.Equal(1, elevation.ElevationInstanceAmount());
        }

        private static string Read(Stream stream) => new StreamReader(stream).ReadToEnd();
    }
}
