/*
 * Checks what a login scope answers: program information, runnable programs, the element
 * catalogue, translations, recent projects and the program runtime's client registry, and how
 * scopes open through a factory's own channel or through a service passed in. Every expected value
 * is a fixed answer of the service this collection runs against, so a change there means changing
 * these numbers and names together.
 */
using System;
using System.Linq;
using System.ServiceModel.Channels;

using Telmelia.Lk.Api.Core;
using Telmelia.Lk.Api.Service.DC;
using Xunit;

namespace Telmelia.Lk.Api.Tests
{
    [Collection("StandIn")]
    public class LoginScopeTests : StandInTests
    {
        [Fact]
        public void Login_OpensScopesThroughTheFactoryChannelAndAGivenService()
        {
            using var login = Login();
            var service = new ApiServiceFactory().GetService();
            // Both scopes are opened through the same service passed in, yet each login gets its
            // own core object id.
            using var first = new LoginScopeFactory(service).Login("Api", "tester", "secret");
            using var second = new LoginScopeFactory(service).Login("Api", "other", "secret");

            // The base login and a scope opened through the given service answer the same two
            // entries.
            Assert.Equal(2, login.Infos.Count);
            Assert.Equal(2, first.Infos.Count);
            Assert.NotEqual(first.CoreObjectId, second.CoreObjectId);
            var other = new ApiServiceFactory().GetService();
            // Services from separate factories expose the same channel factory, read as a property
            // of each channel, so new factories reuse it rather than building their own.
            Assert.Same(((IChannel) service).GetProperty<IChannelFactory>(), ((IChannel) other).GetProperty<IChannelFactory>());
        }

        [Fact]
        public void GetProgramInformation_AnswersDistributionAndEdition()
        {
            using var login = Login();

            var information = login.GetProgramInformation();

            Assert.Equal("Stand-in", information.DistributionName);
            Assert.Equal(2, information.EditionId);
        }

        [Fact]
        public void GetRunnablePrograms_ListsTheProgramsOfferedAtLogin()
        {
            using var login = Login();

            var programs = login.GetRunnablePrograms();

            Assert.Equal(new[] { "Project center", "Settings" }, programs.Select(p => p.Name));
            // Programs come in a fixed order, and the second one, Settings, has id 2 and the Tool
            // category.
            Assert.Equal(2, programs[1].Id);
            Assert.Equal(LoginProgramCategoryType.Tool, programs[1].Category);
        }

        [Fact]
        public void GetAvailableElementTypes_ListsTheCatalogue()
        {
            using var login = Login();

            var types = login.GetAvailableElementTypes();

            // Single also proves that exactly one catalogue entry has id 1.
            Assert.Equal("Window", types.Single(t => t.ElementTypeId == 1).ElementTypeName);
        }

        [Fact]
        public void GetTranslation_FillsTheParameters()
        {
            using var login = Login();

            // The text parameters fill the placeholders in order, 7 into {0} and Home into {1};
            // the two numeric arguments leave no trace in the result.
            Assert.Equal("Elevation 7 of Home", login.GetTranslation("Elevation {0} of {1}", 3, 4, "7", "Home"));
        }

        [Fact]
        public void GetTranslation_RefusesSixParametersAndLetsNullThrough()
        {
            using var login = Login();

            // Six text parameters are more than GetTranslation accepts and throw
            // ArgumentOutOfRangeException, while a lone null binds as a null parameter array and
            // the text comes back unchanged.
            Assert.Throws<ArgumentOutOfRangeException>(() => login.GetTranslation("{0}", 0, 0, "1", "2", "3", "4", "5", "6"));
            Assert.Equal("Plain", login.GetTranslation("Plain", 0, 0, null));
        }

        [Fact]
        public void GetRecentProjectInfos_PutsTheLatestProjectFirst()
        {
            using var login = Login();
            using var root = Root(login);
            // Two projects are made so the order can be checked: the one made last must head the
            // list.
            root.CreateLkProject(NewName());
            var name = NewName();
            root.CreateLkProject(name);

            var recent = login.GetRecentProjectInfos();

            Assert.Equal(name, recent[0].Name);
            // Recent entries come back with no Parent set.
            Assert.Null(recent[0].Parent);
        }

        [Fact]
        public void ProgramRuntime_RegistersListsAndDeregistersClients()
        {
            using var login = Login();
            using var runtime = login.GetProgramRuntime();

            // 4711 is just a process id to register; the runtime then lists it as an Api client.
            runtime.RegisterClient(4711);
            var client = runtime.GetConnectedClients().Single(c => c.ProcessId == 4711);
            runtime.DeregisterClient(4711);

            Assert.Equal(ConnectedClientType.Api, client.ClientType);
            Assert.DoesNotContain(runtime.GetConnectedClients(), c => c.ProcessId == 4711);
            // A second deregistration is refused, and the message names the process id.
            var refused = Assert.Throws<Exception>(() => runtime.DeregisterClient(4711));
            Assert.Equal("Process 4711 is not registered.", refused.Message);
        }
    }
}
