/*
 * Exercises how core objects open and close, how AsyncServiceCall.WrapAsync hands back results and
 * failures, and how refused service answers reach callers as exceptions carrying the service's
 * message. Each test logs in through the shared base class and opens what it needs with using
 * declarations, which dispose in reverse order, so children close before the objects they were
 * opened on.
 */
using System;
using System.Threading;

using Telmelia.Lk.Api.Core;
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;
using Xunit;

namespace Telmelia.Lk.Api.Tests
{
    /// <summary>
    /// Sharing the "StandIn" xUnit collection stops these classes from running in parallel with one
    /// another, so their calls to the one service and its state don't interleave.
    /// </summary>
    [Collection("StandIn")]
    public class CoreObjectTests : StandInTests
    {
        [Fact]
        public void Dispose_IsRefusedWhileChildrenAreOpen()
        {
            using var login = Login();
            // Root is kept out of a using so the test can close it by hand; while it is open the
            // login lists it as its only child.
            var root = Root(login);

            Assert.False(login.CanDispose());
            Assert.Equal(new[] { root.CoreObjectId }, login.Children());
            // Dispose throws while a child is still open; once root is closed the same login
            // reports it can dispose, and the using above then closes it.
            Assert.Throws<InvalidOperationException>(() => login.Dispose());
            root.Dispose();
            Assert.True(login.CanDispose());
        }

        [Fact]
        public void WrapAsync_AnswersWithAndWithoutAToken()
        {
            using var login = Login();
            var service = new ApiServiceFactory().GetService();
            var request = new BaseMethodRequest { CoreObjectId = login.CoreObjectId };
            var call = new AsyncServiceCall();

            // Without a token WrapAsync returns the response itself rather than a task, so its
            // program information can be read at once.
            Assert.Equal("Stand-in", call.WrapAsync(() => service.GetProgramInformation(request)).ProgramInfos.DistributionName);
            // A token that is never cancelled changes nothing; the login still offers its two
            // runnable programs.
            Assert.Equal(2, call.WrapAsync(() => service.GetLoginRunnables(request), new CancellationTokenSource().Token).Count());
        }

        [Fact]
        public void WrapAsync_FailsOnACancelledTokenAndAThrowingCall()
        {
            var call = new AsyncServiceCall();
            var ran = false;

            // A token created already cancelled makes WrapAsync throw before the delegate runs,
            // which ran staying false confirms; ThrowsAny also accepts subclasses of
            // OperationCanceledException.
            Assert.ThrowsAny<OperationCanceledException>(() => call.WrapAsync(() => { ran = true; return new BaseResponse(); }, new CancellationToken(true)));
            // An exception thrown inside the delegate comes back wrapped in AggregateException,
            // with the original TimeoutException and its message as the inner exception.
            var failed = Assert.Throws<AggregateException>(() => call.WrapAsync<BaseResponse>(() => throw new TimeoutException("late")));
            Assert.False(ran);
            Assert.Equal("late", Assert.IsType<TimeoutException>(failed.InnerException).Message);
        }

        [Fact]
        public void FailedServiceAnswers_ReachTheCallerAsItsExceptionWithTheServiceMessage()
        {
            using var login = Login();
            using var root = Root(login);
            using var project = root.GetProject(root.CreateLkProject(NewName()));
            using var elevation = project.GetElevation(NewElevation(login, project));

            // Assert.Throws matches the exact type, so most refusals arrive as plain Exception
            // while the project parameter refusal arrives as ApiException; each message is a
            // prefix naming the action followed by the service's own text.
            Assert.Equal("Creating project failed: The project name must not be empty.", Assert.Throws<Exception>(() => root.CreateLkProject("")).Message);
            Assert.Equal("Set project parameter failed: Unknown project parameter 'Colour'.",
                Assert.Throws<ApiException>(() => project.SetParameter("Colour", "red")).Message);
            Assert.Equal("Set elevation parameter failed: The value of Width must be of type Double.",
                Assert.Throws<Exception>(() => elevation.SetParameter("Width", "wide")).Message);
            Assert.Equal("Creating LoginScope failed: The user name must not be empty.",
                Assert.Throws<Exception>(() => new LoginScopeFactory().Login("Api", "", "secret")).Message);
        }
    }
}
