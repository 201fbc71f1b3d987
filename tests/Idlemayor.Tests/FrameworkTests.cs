/*
 * Exercises the update, user-data and web layers of the framework apart from the game, driving
 * them by calling StandInHost.RunFrame directly. Checks that depend on frame order step a fixed
 * number of frames and compare counters. Checks that wait on real time poll through
 * RunFramesUntil. The web tests start an HttpListener on a free loopback port whose handler
 * answers a few fixed paths, so WebManager and ResourceManager see real successes, 404 failures
 * and a slow reply that can be cancelled. The managers are reached through static calls, and each
 * frame-driven test begins with StandInHost.Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ralviria.Unity.Resource;
using Ralviria.Unity.UI.Models.Impl;
using Ralviria.Unity.UI.Models.VO;
using Ralviria.Unity.UserData.Services.Impl;
using Ralviria.Unity.Update;
using Ralviria.Unity.Web;
using UnityEngine;
using Xunit;

namespace Idlemayor.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// Polls the condition, running one 0.02-second frame and sleeping 5 ms between checks,
        /// because delayed calls and network replies arrive on wall-clock time rather than frame
        /// time; after ten seconds the loop stops and the final assert fails the test instead of
        /// hanging it.
        /// </summary>
        private static void RunFramesUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                StandInHost.RunFrame(0.02f);
                Thread.Sleep(5);
            }
            // done is evaluated once more so that a condition which became true on the last frame
            // still passes.
            Assert.True(done());
        }

        #region Update manager

        [Fact]
        public void UpdateManagerRunsEveryFrameOnceAndDelayedUntilItsOwnerIsRemoved()
        {
            StandInHost.Reset();
            object owner = new object();
            int every = 0, once = 0, onceAddedByOnce = 0, delayed = 0, delayedAfterRemove = 0;

            // The every-frame call and the delayed call share owner, so a later Remove(owner) is
            // expected to stop both; the first once-call has no owner.
            UpdateManager.Add(() => every++, owner);
            UpdateManager.AddOnce(() =>
            {
                once++;
                // A once-call added from inside a once-call is expected to wait for the next
                // frame: onceAddedByOnce is still 0 after frame one and becomes 1 after frame two.
                UpdateManager.AddOnce(() => onceAddedByOnce++);
            });
            UpdateManager.AddDelayed(() => delayed++, TimeSpan.FromMilliseconds(300), owner);

            StandInHost.RunFrame(0.02f);
            Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { every, once, onceAddedByOnce, delayed });
            StandInHost.RunFrame(0.02f);
            // After the second frame every is 2, once stays 1, and the 300 ms delay has not yet
            // passed in roughly two frames of real time.
            Assert.Equal(new[] { 2, 1, 1, 0 }, new[] { every, once, onceAddedByOnce, delayed });

            // The delayed call waits on the clock, so frames are polled until the 300 ms have
            // passed.
            RunFramesUntil(() => delayed == 1);

            // Removing the owner from inside an update also drops its pending delayed call.
            UpdateManager.AddDelayed(() => delayedAfterRemove++, TimeSpan.FromMilliseconds(50), owner);
            // Remove is queued as a once-call so that the owner is removed during an update pass,
            // which is the case being checked.
            UpdateManager.AddOnce(() => UpdateManager.Remove(owner));
            StandInHost.RunFrame(0.02f);
            int everyAtRemove = every;
            // Sleeping 100 ms lets the 50 ms delay expire, so a delayed call that was still
            // registered would run in one of the next two frames.
            Thread.Sleep(100);
            StandInHost.RunFrame(0.02f);
            StandInHost.RunFrame(0.02f);
            // every must not advance past its value from the frame that removed its owner.
            Assert.Equal(everyAtRemove, every);
            Assert.Equal(0, delayedAfterRemove);
            Assert.Equal(1, delayed);
        }

        #endregion

        #region User data

        [Fact]
        public void ADamagedSettingsFileFailsToLoadAndIsWrittenOverAtOnce()
        {
            // A unique temp folder, pointed to by IDLEMAYOR_DATA_PATH, receives the settings file;
            // the finally block clears the variable and deletes the folder even when an assert
            // fails.
            string folder = Path.Combine(Path.GetTempPath(), "idlemayor-fw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("IDLEMAYOR_DATA_PATH", folder);
            try
            {
                UserDataService service = new UserDataService();
                UISettingsModel<UISettingsVO_V0> settings = new UISettingsModel<UISettingsVO_V0>("Settings.test", 0);
                settings.Reset();
                // Three arbitrary bytes overwrite the settings file, so it cannot be read back as
                // stored settings.
                File.WriteAllBytes(Path.Combine(folder, "Settings.test"), new byte[] { 1, 2, 3 });
                // Loading the damaged file is expected to fail, storing over it to succeed, and
                // the reload after that to succeed, so a bad file does not block writing new
                // settings.
                Assert.False(service.LoadFromFile(settings));
                Assert.True(service.StoreToFile(settings));
                Assert.True(service.LoadFromFile(settings));
            }
            finally
            {
                Environment.SetEnvironmentVariable("IDLEMAYOR_DATA_PATH", null);
                Directory.Delete(folder, true);
            }
        }

        #endregion

        #region Web

        /// <summary>
        /// Bytes served at /image.png; the texture test checks the width and height of the texture
        /// built from them.
        /// </summary>
        private static readonly byte[] _Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAIAAAB7QOjdAAAADUlEQVR4nGP4z8AARAAI/gH/xp559wAAAABJRU5ErkJggg==");

        /// <summary>
        /// Serves /text (echoes the X-Test header), /echo (echoes the body), /image.png, /slow
        /// (answers after a second) and 404 for anything else.
        /// </summary>
        private static HttpListener StartServer(out string baseUrl)
        {
            // Binding to port 0 lets the operating system pick a free port, which is read and then
            // released so that HttpListener can claim it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            // A background thread accepts requests and hands each one to the thread pool, so the
            // one-second /slow reply does not delay the others; IsBackground keeps the thread from
            // holding the test process open.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once a test calls listener.Stop in its finally block,
                    // which ends the accept loop.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListenerContext context)
        {
            byte[] body;
            switch (context.Request.Url.AbsolutePath)
            {
                case "/text":
                    body = Encoding.UTF8.GetBytes("hello " + context.Request.Headers["X-Test"]);
                    break;
                case "/echo":
                    // The request body is read as text and sent back unchanged, so a Post of
                    // "mayor" answers "mayor".
                    body = Encoding.UTF8.GetBytes(new StreamReader(context.Request.InputStream).ReadToEnd());
                    break;
                case "/image.png":
                    body = _Png;
                    break;
                case "/slow":
                    // The one-second sleep keeps the request in flight long enough for the cancel
                    // test to cancel it before the reply arrives.
                    Thread.Sleep(1000);
                    body = Encoding.UTF8.GetBytes("late");
                    break;
                default:
                    // The 404 status carries the body "missing", which the WebManager test expects
                    // to reach its error callback as the text.
                    context.Response.StatusCode = 404;
                    body = Encoding.UTF8.GetBytes("missing");
                    break;
            }
            // Write and close errors are ignored, so a connection dropped by a cancelled request
            // does not throw on a pool thread.
            try
            {
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        [Fact]
        public void WebManagerCallsBackWithTheBodyOrTheErrorAndCancelsByRequester()
        {
            StandInHost.Reset();
            string baseUrl;
            HttpListener listener = StartServer(out baseUrl);
            try
            {
                object requester = new object();
                List<string> results = new List<string>();
                // The X-Test header value "mayor" is echoed by /text as "hello mayor"; both
                // callbacks receive the request and the reply text.
                WebManager.Get(baseUrl + "text", new Dictionary<string, string> { { "X-Test", "mayor" } },
                    (request, text) => results.Add("get:" + text), (request, text) => results.Add("get failed"), requester);
                WebManager.Post(baseUrl + "echo", "mayor", null,
                    (request, text) => results.Add("post:" + text), (request, text) => results.Add("post failed"), requester);
                // This 404 request passes no requester; the test expects the error callback to run
                // with the body text.
                WebManager.Get(baseUrl + "nothing", null,
                    (request, text) => results.Add("404 succeeded"), (request, text) => results.Add("404:" + text));
                RunFramesUntil(() => results.Count == 3);
                // The three replies can come back in any order, so the list is sorted before it is
                // compared.
                results.Sort();
                Assert.Equal(new[] { "404:missing", "get:hello mayor", "post:mayor" }, results);

                results.Clear();
                WebManager.Get(baseUrl + "slow", null, (request, text) => results.Add("slow"), (request, text) => results.Add("slow failed"), requester);
                WebManager.Get(baseUrl + "slow", null, (request, text) => results.Add("other"), (request, text) => results.Add("other failed"), new object());
                // Cancelling by requester drops only the first slow request; the second slow
                // request has its own requester object and still completes.
                WebManager.CancelAllFromRequester(requester);
                // ActiveRequestCount reaching zero means both slow requests have ended; the
                // cancelled one must call neither callback, leaving only "other".
                RunFramesUntil(() => WebManager.ActiveRequestCount == 0);
                Assert.Equal(new[] { "other" }, results);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void WebTextureIsCachedWithItsSpriteAndCallsBackEachRemainingRequester()
        {
            StandInHost.Reset();
            string baseUrl;
            HttpListener listener = StartServer(out baseUrl);
            try
            {
                string url = baseUrl + "image.png";
                object kept = new object(), cancelled = new object();
                List<string> results = new List<string>();
                Texture2D loadedTexture = null;

                // No sprite exists for the URL before it is loaded.
                Assert.Null(ResourceManager.TryGetSprite(url));
                // While the download is in flight LoadWebTexture returns Loading; the last bool
                // asks for a retry of a failed URL, as the missing-file checks below show.
                Assert.Equal(WebResourceState.Loading, ResourceManager.LoadWebTexture(url, true, false,
                    (loadedUrl, texture) => { results.Add("kept"); loadedTexture = texture; }, loadedUrl => results.Add("kept failed"), kept));
                // A second request for the same URL is also Loading; its requester is cancelled
                // before the reply, so only kept's success callback should run.
                Assert.Equal(WebResourceState.Loading, ResourceManager.LoadWebTexture(url, true, false,
                    (loadedUrl, texture) => results.Add("cancelled"), loadedUrl => results.Add("cancelled failed"), cancelled));
                ResourceManager.CancelWebTextureCallbacksFromRequester(cancelled);
                RunFramesUntil(() => results.Count > 0);
                // One extra frame gives a cancelled callback the chance to run wrongly before the
                // list is checked.
                StandInHost.RunFrame(0.02f);
                Assert.Equal(new[] { "kept" }, results);
                // GetSprite builds or returns the sprite for the loaded texture, and TryGetSprite
                // must then hand back the same instance.
                Sprite sprite = ResourceManager.GetSprite(url);
                Assert.NotNull(sprite);
                Assert.Equal(new[] { 2, 1 }, new[] { loadedTexture.width, loadedTexture.height });
                Assert.Same(sprite, ResourceManager.TryGetSprite(url));

                // A kept texture answers at once.
                Assert.Equal(WebResourceState.Loaded, ResourceManager.LoadWebTexture(url, true, false,
                    (loadedUrl, texture) => results.Add("again"), loadedUrl => { }, kept));
                // A Loaded answer calls back during the call itself, before any frame runs.
                Assert.Equal("again", results[results.Count - 1]);

                // A failed url answers LoadFailed at once, unless a retry is asked for.
                string missing = baseUrl + "missing.png";
                results.Clear();
                // The first request for a missing file fails through the server's 404 and records
                // "failed".
                ResourceManager.LoadWebTexture(missing, true, false, (loadedUrl, texture) => results.Add("loaded"), loadedUrl => results.Add("failed"), kept);
                RunFramesUntil(() => results.Count == 1);
                // Without the retry flag a known failure answers LoadFailed at once; the final
                // list shows that no "failed" callback is added for it.
                Assert.Equal(WebResourceState.LoadFailed, ResourceManager.LoadWebTexture(missing, true, false,
                    (loadedUrl, texture) => results.Add("loaded"), loadedUrl => results.Add("failed"), kept));
                // With the retry flag set the URL is fetched again and fails again, which adds the
                // second entry.
                Assert.Equal(WebResourceState.Loading, ResourceManager.LoadWebTexture(missing, true, true,
                    (loadedUrl, texture) => results.Add("loaded"), loadedUrl => results.Add("failed again"), kept));
                RunFramesUntil(() => results.Count == 2);
                Assert.Equal(new[] { "failed", "failed again" }, results);
                Assert.Null(ResourceManager.TryGetSprite(missing));
            }
            finally
            {
                listener.Stop();
            }
        }

        #endregion
    }
}
