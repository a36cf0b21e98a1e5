/*
 * Checks how failed or special server answers are handled. Handle loads a CardListRequest,
 * optionally against a JsonServer with a given body and HTTP status, passes the response to an
 * AppErrorHandler and reports which callback fired with which AppStatus.Code. The last two tests
 * go through ServerCommunicator.Load with the start scene built and run the engine until the root
 * controller changes; the completion callback must stay uncalled.
 */
using System;
using GameKit;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Failed answers reaching AppErrorHandler, and the status codes AppResponseValidator acts on.
	/// </summary>
	public class ErrorHandlingTests : EngineTest
	{
		/// <summary>Loads a request against the answer (no server for a null body) and hands the response to an AppErrorHandler.</summary>
		static AppErrorHandler Handle(string body, int status, Action<string, AppStatus.Code> record)
		{
			ServerResponse response;
			// A null resource in a using statement is allowed, and nothing is disposed for it, so
			// a null body runs the load with no server at all.
			using (body == null ? null : new JsonServer(body, status))
			{
				response = Load(new CardListRequest());
			}
			var handler = new AppErrorHandler(null);
			// Both callbacks report their own name, so a test can tell which of the two fired.
			handler.OnNetworkError = _code => record("OnNetworkError", _code);
			handler.OnFailure = _code => record("OnFailure", _code);
			handler.Handle(response);
			return handler;
		}

		[Fact]
		public void AppErrorReachesOnFailureWithServerMessage()
		{
			string called = null;
			// Status code 1 in a 200 answer is reported through OnFailure as Error, with the
			// server's message kept.
			var handler = Handle(@"{ ""app_status_code"": 1, ""app_message"": ""Not enough AP"" }", 200, (_name, _code) => called = _name + " " + _code);

			Assert.Equal("OnFailure Error", called);
			Assert.Equal("Not enough AP", handler.Status.Message);
			Assert.Equal(AppStatus.Code.Error, handler.Response.AppStatusCode);
		}

		[Fact]
		public void HttpServerErrorReachesOnFailure()
		{
			string called = null;
			// An empty body with HTTP 500 maps to ServerError.
			Handle("", 500, (_name, _code) => called = _name + " " + _code);

			Assert.Equal("OnFailure ServerError", called);
		}

		[Fact]
		public void ClosedPortAndTimeoutReachOnNetworkError()
		{
			string called = null;
			Handle(null, 0, (_name, _code) => called = _name + " " + _code);
			Assert.Equal("OnNetworkError NetworkError", called);

			// HTTP 408 goes to OnNetworkError as RequestTimeOut, not to OnFailure.
			Handle("", 408, (_name, _code) => called = _name + " " + _code);
			Assert.Equal("OnNetworkError RequestTimeOut", called);
		}

		[Fact]
		public void MaintenanceAndClientUpdateRelaunchTheApplication()
		{
			var activator = BuildStartScene();
			bool completed = false;
			using (new JsonServer(@"{ ""app_status_code"": 1000, ""app_message"": ""Under maintenance"" }"))
			{
				ServerCommunicator.Load(new CardListRequest(), _response => completed = true);
				// Code 1000 sends the app back to SplashController, and the load never completes.
				RunUntil(() => activator.CurrentRootController is SplashController);
			}
			Assert.False(completed);

			var update = new CardListRequest().CreateResponse();
			update.Initialize(MiniJSON.Json.Deserialize(@"{ ""app_status_code"": 1005 }"));
			// Code 1005 is checked on the validator alone, which rejects it.
			Assert.False(new AppResponseValidator().Validate(update));
		}

		[Fact]
		public void ReplaceControllerRedirectsWithServerParameters()
		{
			var activator = BuildStartScene();
			bool completed = false;
			using (new JsonServer(@"{ ""app_status_code"": 2000, ""app_controller_name"": ""Game.Tests.TestSecondController, Game.Tests"", ""app_controller_params"": { ""card_id"": 101 } }"))
			{
				ServerCommunicator.Load(new CardListRequest(), _response => completed = true);
				RunUntil(() => activator.CurrentRootController is TestSecondController);
			}

			Assert.False(completed);
			// The controller parameters from the answer reach the new controller.
			Assert.Equal(101, ((TestSecondController)activator.CurrentRootController).Parameter.GetValue<int>("card_id"));
		}
	}
}
