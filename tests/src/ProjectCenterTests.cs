using System;
using System.Collections.Generic;
using System.Linq;

using Telmelia.Lk.Api.Core;
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;
using Telmelia.Lk.Api.Service.MC.Responses;
using Xunit;

namespace Telmelia.Lk.Api.Tests
{
#pragma warning disable 618
    [Collection("StandIn")]
    public class ProjectCenterTests : StandInTests
    {
        [Fact]
        public void GetProjectCenter_OpensTheRootCenterAtItsTop()
        {
            using var login = Login();

            using var root = Root(login);

            // The login lists exactly two centers, in this order, and the Root center's own
            // directory has an empty path.
            Assert.Equal(new[] { ProjectType.Root, ProjectType.FabricationUnit }, login.Infos.Select(i => i.Type));
            Assert.Equal("", root.OwnDirectoryInfo.Path);
            Assert.Equal("Projects", root.OwnDirectoryInfo.Name);
        }

        [Fact]
        public void CreateDirectory_AddsADirectoryThatOpensAsCenter()
        {
            using var login = Login();
            using var root = Root(login);
            var name = NewName();

            var directory = root.CreateDirectory(name);
            using var center = root.GetProjectCenter(directory);

            // A directory made at the root has a path equal to its bare name, and a nested one
            // joins the parent path with "/", e.g. "P-1a2b3c4d/Inner".
            Assert.Contains(root.ProjectDirectoryInfos, d => d.Path == name);
            Assert.Equal(name, center.OwnDirectoryInfo.Path);
            Assert.Equal(name + "/Inner", center.CreateDirectory("Inner").Path);
        }

        [Fact]
        public void NonRootCenter_HasNoDirectoriesAndCannotFindACreatedOne()
        {
            using var login = Login();
            using var center = login.GetProjectCenter(login.Infos.First(i => i.Type != ProjectType.Root));

            Assert.Empty(center.ProjectDirectoryInfos);
            // A whitespace-only name is reported as ArgumentNullException even on a non-root
            // center, so the name check runs before the check that refuses to create there.
            Assert.ThrowsAny<Exception>(() => center.CreateDirectory(NewName()));
            Assert.Throws<ArgumentNullException>(() => center.CreateDirectory(" "));
        }

        [Fact]
        public void CreateLkProject_ListsAndOpensTheProject()
        {
            using var login = Login();
            using var root = Root(login);
            var name = NewName();

            var info = root.CreateLkProject(name);
            using var project = root.GetProject(info);

            // The root's list gains the new info at once, and the opened project keeps that very
            // instance as CoreInfo with the root as its parent.
            Assert.Contains(info, root.Infos);
            Assert.Equal(name, info.Name);
            Assert.Same(info, project.CoreInfo);
            Assert.Same(root, project.Parent);
        }

        [Fact]
        public void ExecuteBasicOperation_CopiesMovesAndDeletesProjects()
        {
            using var login = Login();
            using var root = Root(login);
            using var directory = root.GetProjectCenter(root.CreateDirectory(NewName()));
            var source = directory.CreateLkProject(NewName());
            var parameters = new Dictionary<string, object> { { "name", "Copy " + source.Name } };

            // The shared parameters dictionary is changed between calls, so each operation reads
            // "name" when it runs: the copy is named "Copy P-…" while the move keeps the source
            // GUID.
            var copy = root.ExecuteBasicOperation(source, Mode(root, source, BasicOperationMode.Copy), parameters);
            parameters["name"] = "Moved " + source.Name;
            var moved = root.ExecuteBasicOperation(source, Mode(root, source, BasicOperationMode.Move), parameters);
            var deleted = root.ExecuteBasicOperation(moved, Mode(root, moved, BasicOperationMode.Delete), parameters);

            Assert.Equal("Copy " + source.Name, copy.Name);
            Assert.Equal(source.LkProjectGuid, moved.LkProjectGuid);
            // Delete answers null, and the moved project's GUID is gone from the root list.
            Assert.Null(deleted);
            Assert.DoesNotContain(root.Infos, i => i.LkProjectGuid == source.LkProjectGuid);
            // The subdirectory's cached list still holds the moved source until it is refreshed.
            directory.RefreshInfos();
            Assert.Empty(directory.Infos);
        }

        [Fact]
        public void OlderCalls_CopyMoveAndDeleteProjects()
        {
            using var login = Login();
            using var root = Root(login);
            using var directory = root.GetProjectCenter(root.CreateDirectory(NewName()));
            var source = directory.CreateLkProject(NewName());

            // A null name keeps the source's name for the copy, so both copy and moved end with
            // source.Name; after the copy is deleted, exactly one such entry, the moved one,
            // remains.
            var copy = root.CopyProjectFrom(source, null);
            var moved = root.MoveLkProjectFrom(source, "Moved " + source.Name);
            root.DeleteLkProject(copy);

            Assert.Equal(source.Name, copy.Name);
            Assert.Equal("Moved " + source.Name, moved.Name);
            Assert.Equal(new[] { moved.LkProjectGuid }, root.Infos.Where(i => i.Name.EndsWith(source.Name)).Select(i => i.LkProjectGuid));
        }

        [Fact]
        public void GetBasicOperations_OffersCopyAndMoveForOtherDirectoriesAndDeleteForItsOwn()
        {
            using var login = Login();
            using var root = Root(login);
            using var directory = root.GetProjectCenter(root.CreateDirectory(NewName()));
            var own = root.CreateLkProject(NewName());
            var foreign = directory.CreateLkProject(NewName());

            // Operations always come in the order Copy, Move, Delete, Link. For a project already
            // in this center only Delete is allowed, and for one in another directory only Copy
            // and Move are allowed.
            Assert.Equal(new[] { false, false, true, false }, root.GetBasicOperations(own).Select(o => o.IsAllowed));
            Assert.Equal(new[] { true, true, false, false }, root.GetBasicOperations(foreign).Select(o => o.IsAllowed));
            Assert.Equal(new[] { BasicOperationMode.Copy, BasicOperationMode.Move, BasicOperationMode.Delete, BasicOperationMode.Link },
                root.GetBasicOperations(own).Select(o => o.Mode));
            Assert.Throws<ArgumentNullException>(() => root.GetBasicOperations(null));
        }

        [Fact]
        public void ExecuteBasicOperation_ChecksItsParametersInOrder()
        {
            using var login = Login();
            using var root = Root(login);
            using var directory = root.GetProjectCenter(root.CreateDirectory(NewName()));
            var own = root.CreateLkProject(NewName());
            var foreign = directory.CreateLkProject(NewName());
            var copy = Mode(root, foreign, BasicOperationMode.Copy);
            var parameters = new Dictionary<string, object>();

            // A null operation is rejected first, even with null parameters.
            Assert.Equal("basicOperation", Assert.Throws<ArgumentNullException>(() => root.ExecuteBasicOperation(own, null, null)).ParamName);
            // The Copy item taken for the center's own project is not allowed, so it fails with
            // InvalidOperationException before the null source is looked at.
            Assert.Throws<InvalidOperationException>(() => root.ExecuteBasicOperation(null, Mode(root, own, BasicOperationMode.Copy), null));
            Assert.Equal("sourceInfo", Assert.Throws<ArgumentNullException>(() => root.ExecuteBasicOperation(null, copy, null)).ParamName);
            Assert.Equal("parameters", Assert.Throws<ArgumentNullException>(() => root.ExecuteBasicOperation(foreign, copy, null)).ParamName);
            // An empty dictionary has no "name" entry, and an entry holding the int 5 is not a
            // string; the two fail differently.
            Assert.Throws<ArgumentOutOfRangeException>(() => root.ExecuteBasicOperation(foreign, copy, parameters));
            parameters["name"] = 5;
            Assert.Throws<ArgumentException>(() => root.ExecuteBasicOperation(foreign, copy, parameters));
            // Link is never offered as allowed above, so the item is built through its internal
            // constructor to reach the point where the mode itself is rejected.
            var link = Internal<BasicOperationItem>(BasicOperationMode.Link, "Link", "", true, "");
            Assert.Throws<NotSupportedException>(() => root.ExecuteBasicOperation(foreign, link, parameters));
        }

        [Fact]
        public void Infos_KeepsItsListUntilRefreshInfos()
        {
            using var login = Login();
            using var root = Root(login);
            using var other = Root(login);
            // A project created through a second root center leaves this center's list, count and
            // instance untouched, so GetProject refuses the new info until RefreshInfos reloads.
            var infos = root.Infos;
            var count = infos.Count;

            var created = other.CreateLkProject(NewName());

            Assert.Same(infos, root.Infos);
            Assert.Equal(count, root.Infos.Count);
            Assert.Throws<ArgumentException>(() => root.GetProject(created));
            root.RefreshInfos();
            Assert.Contains(root.Infos, i => i.LkProjectGuid == created.LkProjectGuid);

            // The first load answers Success false (calls becomes 1, and 1 > 1 is false) and
            // throws; a failed load is not kept, so the second read loads again, succeeds and
            // holds one item.
            var calls = 0;
            var centers = new InfoListContainer<ProjectCenterInfo>(login, () => new ProjectCenterInfoResponse
            {
                Success = ++calls > 1,
                Infos = new List<ProjectCenterInfoInternal> { new ProjectCenterInfoInternal() }
            });
            Assert.ThrowsAny<Exception>(() => centers.Infos);
            Assert.Single(centers.Infos);
        }

        /// <summary>
        /// Single throws unless exactly one offered operation has the requested mode.
        /// </summary>
        private static BasicOperationItem Mode(ProjectCenter center, ProjectInfo info, BasicOperationMode mode) =>
            center.GetBasicOperations(info).Single(o => o.Mode == mode);
    }
#pragma warning restore 618
}
