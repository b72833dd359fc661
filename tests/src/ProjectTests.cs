/*
 * Integration tests for a single LK project opened from a new project in the Root center. They
 * cover setting a parameter, position numbering, the offered user reports, and how elevations are
 * created, listed, opened and deleted. Elevation operations are checked to offer Delete only, and
 * to refuse any other mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telmelia.Lk.Api.Core;
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;
using Xunit;

namespace Telmelia.Lk.Api.Tests
{
#pragma warning disable 618
    [Collection("StandIn")]
    public class ProjectTests : StandInTests
    {
        [Fact]
        public void SetParameter_PutsTheRefreshedInfoIntoTheProject()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));

            // The info answered by SetParameter replaces the project's CoreInfo and also appears
            // in the parent's list.
            var info = project.SetParameter("JobNumber", "J-17");

            Assert.Equal("J-17", info.JobNumber);
            Assert.Same(info, project.CoreInfo);
            Assert.Contains(info, root.Infos);
        }

        [Fact]
        public void GetNextPositionNumber_SkipsTheNumbersInUse()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));

            // A new project starts at "1", and one elevation named with that number moves the next
            // one to "2".
            Assert.Equal("1", project.GetNextPositionNumber());
            NewElevation(login, project);
            Assert.Equal("2", project.GetNextPositionNumber());
        }

        [Fact]
        public void GetAvailableUserReports_WrapsCategoriesAndItems()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));

            var reports = project.GetAvailableUserReports();

            // Categories come back as Offer then Production; the second report in Offer is named
            // "Short offer".
            Assert.Equal(new[] { ReportCategoryType.Offer, ReportCategoryType.Production }, reports.Select(r => r.Id));
            Assert.Equal("Short offer", reports[0].ReportItems[1].Name);
        }

        [Fact]
        public void CreateLkElevation_ListsAndOpensTheElevation()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));

            var info = NewElevation(login, project);
            using var elevation = project.GetElevation(info);

            Assert.Contains(info, project.Infos);
            // The first elevation takes position "1" and records the login user "tester".
            Assert.Equal("1", info.Name);
            Assert.Equal("tester", info.CreatedByUser);
            Assert.Equal("White", info.SurfaceBaseElement);
            Assert.Same(info, elevation.CoreInfo);
        }

        [Fact]
        public void CreateLkElevation_AnswersNullOnAFailureStatus()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));

            var unknown = Internal<ElementType>(new ElementTypeInternal { ElementTypeId = 99 });

            Assert.Null(project.CreateLkElevation("1", unknown, "", 1, false));
        }

        [Fact]
        public void DeleteElevations_ByBasicOperationAndOlderCall()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));
            var first = NewElevation(login, project);
            var second = NewElevation(login, project);

            var delete = project.GetBasicOperations(first).Single(o => o.Mode == BasicOperationMode.Delete);
            // A Delete through ExecuteBasicOperation answers null; after it and the direct delete,
            // the project's own list is empty without a RefreshInfos.
            Assert.Null(project.ExecuteBasicOperation(first, delete, new Dictionary<string, object>()));
            project.DeleteLkElevation(second);

            Assert.Empty(project.Infos);
        }

        [Fact]
        public void GetBasicOperations_OffersDeleteOnlyForItsOwnElevations()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));
            using var other = root.GetProject(root.CreateLkProject(NewName()));
            var own = NewElevation(login, project);
            var foreign = NewElevation(login, other);

            // Delete is always the first of the four operations and the only one allowed, and only
            // for an elevation of this project.
            Assert.Equal(new[] { true, false, false, false }, project.GetBasicOperations(own).Select(o => o.IsAllowed));
            Assert.Equal(BasicOperationMode.Delete, project.GetBasicOperations(own)[0].Mode);
            Assert.False(project.GetBasicOperations(foreign)[0].IsAllowed);
            // A Copy item forced to the allowed state through the internal constructor still
            // fails, since a project runs no mode but Delete.
            var copy = Internal<BasicOperationItem>(BasicOperationMode.Copy, "Copy", "", true, "");
            Assert.Throws<NotSupportedException>(() => project.ExecuteBasicOperation(own, copy, new Dictionary<string, object>()));
        }
    }
#pragma warning restore 618
}
