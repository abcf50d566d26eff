using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using cardinal;
using cardinal.src.errorHandling;
using cardinal.src.localization;
using cardinal.ui;
using solnerex.core;
using solnerex.core.alerts;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.localization.service;
using solnerex.core.sqlite.localization.provider;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class ShellTests
    {
        public ShellTests()
        {
            PlayerLoop.Reset();
        }

        private static Dictionary<string, LocalizationRelease> release(string name, string key, string value)
        {
            return new Dictionary<string, LocalizationRelease>
            {
                { name, new LocalizationRelease { Md5 = value.GetHashCode().ToString(), LocalizationList = new List<Localization> { new Localization { Key = key, Value = value } } } }
            };
        }

        [Fact]
        public void ChangingTheLanguageShowsTheNewLocalesStrings()
        {
            string dir = Path.Combine(Path.GetTempPath(), "shell-tests-" + Guid.NewGuid());
            string previous = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
            var localizer = L.Localizer;
            try
            {
                var go = new GameObject("localization");
                var db = go.AddComponent<LocalizationDB>();
                var repository = go.AddComponent<SqliteLocaleRepository>();
                db.Init(new CardinalLocalizationDatabaseConfig(), true);
                Assert.True(PlayerLoop.RunUntil(() => db.Initialized, 5));
                L.Localizer = db;

                TextLocalization.CurrentLocale = TextLocalization.Locale.en_US;
                ErrorInfo error;
                repository.Write(release("Login", "login.title", "Welcome"), out error);
                Assert.True(error.Succeeded);
                Assert.Equal("Welcome", L.LT("login.title"));

                TextLocalization.CurrentLocale = TextLocalization.Locale.de_DE;
                L.Localizer.Clear();
                Assert.Equal("login.title", L.LT("login.title"));
                repository.Write(release("Login", "login.title", "Willkommen"), out error);
                Assert.Equal("Willkommen", L.LT("login.title"));
                Assert.Equal(new[] { "Login" }, repository.GetChecksums().Keys);

                db.ClearAndDeleteKeys();
                Assert.Equal("login.title", L.LT("login.title"));
            }
            finally
            {
                L.Localizer = localizer;
                TextLocalization.CurrentLocale = TextLocalization.Locale.en_US;
                PlayerLoop.Reset();
                Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", previous);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ErrorsAreShownInOrderThroughTheErrorQueue()
        {
            var go = new GameObject("errors");
            var errors = go.AddComponent<ErrorQueue>();
            var alerts = go.AddComponent<AlertQueue>();
            go.AddComponent<ErrorToAlert>();
            PlayerLoop.Frame();

            errors.Enqueue(new ErrorLog("error.first", new ErrorInfo { Code = 1 }));
            errors.Enqueue(new ErrorLog("error.second", new ErrorInfo { Code = 2 }));
            PlayerLoop.Frame();

            Assert.Equal(0, errors.Count);
            Assert.Equal(2, alerts.Count);
            Assert.Equal("error.first", alerts.Dequeue().Message.Key);
            Assert.Equal("error.second", alerts.Dequeue().Message.Key);
        }

        private class Visit : Command
        {
            public static readonly List<string> Visited = new List<string>();
            private readonly string name;
            public Visit(string name) { this.name = name; }
            protected override IEnumerator execute()
            {
                Visited.Add(name);
                yield break;
            }
        }

        [Fact]
        public void GoingBackRestoresTheLatestSceneStateAndAResettingStateDropsTheHistory()
        {
            var go = new GameObject("session");
            go.AddComponent<CommandExecutor>();
            var model = go.AddComponent<SceneChangeModel>();
            Visit.Visited.Clear();

            model.AddPreviousSceneState(new CommandPreviousSceneState(new Visit("landing")));
            model.AddPreviousSceneState(new CommandPreviousSceneState(new Visit("store")));
            model.RestorePreviousState();
            PlayerLoop.RunUntil(() => Visit.Visited.Count == 1, 5);
            Assert.Equal(new[] { "store" }, Visit.Visited);
            Assert.Equal(1, model.PreviousStateCount);

            model.AddPreviousSceneState(new CommandPreviousSceneState(new Visit("campaign"), true));
            Assert.Equal(1, model.PreviousStateCount);
        }
    }
}
