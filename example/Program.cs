// Plays Unity's part for the game's scripts: builds the objects that a scene and a level would
// hold, calls Awake once and Update each frame, delivers the player's clicks, and prints what the
// HUD shows after each step.
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using Game.Board;
using Game.Hud;
using Game.Hud.Menu;
using Game.Hud.StationInfo;
using Game.Railroad;
using Game.Schedule;
using Game.Time;
using Game.Train;
using TMPro;
using UIElements;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every object made through Make, in creation order. Awake and Frame reach only these, so
    /// objects built with new GameObject directly, such as the trains panel row and its three
    /// content holders, get no messages from this program.
    /// </summary>
    private static readonly List<GameObject> Scene = new List<GameObject>();

    /// <summary>
    /// Each call creates a new object named after the component type, registers it in Scene and
    /// returns the added component. The parent defaults to null.
    /// </summary>
    private static T Make<T>(Transform parent = null) where T : Component
    {
        var gameObject = new GameObject(typeof(T).Name);
        gameObject.transform.SetParent(parent, false);
        Scene.Add(gameObject);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Advances a fixed half second per frame, so two frames move realtimeSinceStartup by one
    /// second.
    /// </summary>
    private static void Frame()
    {
        UnityEngine.Time.deltaTime = 0.5f;
        UnityEngine.Time.realtimeSinceStartup += 0.5f;
        // ToList filters before any Update runs, so an object deactivated during this frame still
        // gets its Update.
        Scene.Where(gameObject => gameObject && gameObject.activeSelf).ToList()
            .ForEach(gameObject => gameObject.SendMessage("Update"));
    }

    public static void Main()
    {
        // One colour set shared by the research button and every board element.
        var colors = ScriptableObject.CreateInstance<Colors>();

        // The scene: controllers and HUD.
        var gameController = Make<GameController>();
        var timeInfo = Make<TimeInfo>();
        timeInfo.timeNormal = Make<Image>();
        timeInfo.timeFast = Make<Image>();
        timeInfo.timeFaster = Make<Image>();
        timeInfo.timeText = Make<TextMeshProUGUI>();
        var timeController = Make<TimeController>();
        timeController.GameController = gameController;
        timeController.TimeInfo = timeInfo;
        var timetable = Make<Timetable>();
        var trainController = Make<TrainController>();
        trainController.Timetable = timetable;
        trainController.TimeController = timeController;
        var routingController = Make<RoutingController>();
        routingController.Interlocking = Make<Interlocking>();

        var researchController = Make<ResearchController>();
        researchController.ButtonImage = Make<Image>();
        researchController.Colors = colors;
        var researchItem = Make<ResearchPanelItem>();
        researchItem.Title = Make<TextMeshProUGUI>();
        researchItem.Description = Make<TextMeshProUGUI>();
        researchItem.ProgressText = Make<TextMeshProUGUI>();
        researchItem.Slider = Make<Slider>();
        researchItem.ResearchButton = Make<Button>();
        researchItem.ResearchButtonText = Make<TextMeshProUGUI>();
        researchItem.ResearchController = researchController;

        var detailPanel = Make<DetailPanel>();
        gameController.DetailPanel = detailPanel;
        detailPanel.TrainText = Make<TextMeshProUGUI>();
        var stationInfo = Make<StationInfo>();
        stationInfo.gameObject.AddComponent<RectTransform>();
        stationInfo.gameObject.AddComponent<CanvasGroup>();
        stationInfo.StationName = Make<TextMeshProUGUI>();
        stationInfo.AutoAcceptToggle = Make<Toggle>();
        stationInfo.Timeline = Make<Timeline>();
        stationInfo.Timeline.Timetable = timetable;
        stationInfo.Timeline.TimeController = timeController;
        stationInfo.Timeline.Text = Make<TextMeshProUGUI>();
        detailPanel.StationInfo = stationInfo;
        // Hide resets the station info and deactivates the train text before any Awake, so the
        // panel starts with nothing shown.
        detailPanel.Hide();

        var trainsPanel = Make<TrainsPanel>();
        trainsPanel.TrainController = trainController;
        trainsPanel.CameraController = Make<CameraController>();
        trainsPanel.DetailPanel = detailPanel;
        // Built outside Make, so it is not in Scene, with its three texts as children. PrintHud
        // does not read this object but the TrainsPanelItem children under the three content
        // objects below.
        var row = new GameObject("TrainsPanelItem").AddComponent<TrainsPanelItem>();
        row.ReportingNumber = Make<TextMeshProUGUI>(row.transform);
        row.Destination = Make<TextMeshProUGUI>(row.transform);
        row.Speed = Make<TextMeshProUGUI>(row.transform);
        trainsPanel.TrainsPanelItem = row;
        trainsPanel.AtSemaphoreZeroText = Make<TextMeshProUGUI>();
        // The content object's name labels its line in PrintHud's output.
        trainsPanel.AtSemaphoreContent = new GameObject("AtSemaphore");
        trainsPanel.WaitingToEnterZeroText = Make<TextMeshProUGUI>();
        trainsPanel.WaitingToEnterContent = new GameObject("WaitingToEnter");
        trainsPanel.JustArrivedZeroText = Make<TextMeshProUGUI>();
        trainsPanel.JustArrivedContent = new GameObject("JustArrived");

        var modalDialog = Make<ModalDialog>();
        modalDialog.GameController = gameController;
        modalDialog.TimeController = timeController;
        modalDialog.TitleText = Make<TextMeshProUGUI>();
        modalDialog.ContentText = Make<TextMeshProUGUI>();
        modalDialog.SkipButton = Make<Button>();
        modalDialog.SkipButtonText = Make<TextMeshProUGUI>();
        modalDialog.ContinueButtonText = Make<TextMeshProUGUI>();

        // The level: track end – track – semaphore A – track – semaphore B – platform – sink.
        var tracks = new List<Track>();
        // Adds tracks in creation order, so tracks.Last() is the 20–30 track that ends at the
        // sink.
        Track MakeTrack(float from, float to)
        {
            var boardTrack = Make<BoardTrack>();
            boardTrack.Colors = colors;
            boardTrack.GridTrackPoints = new List<Vector2> {new Vector2(from, 0), new Vector2(to, 0)};
            var track = ScriptableObject.CreateInstance<Track>();
            track.InitTrack(boardTrack);
            tracks.Add(track);
            return track;
        }
        // BoardSemaphore is wired both ways before InitSemaphore, whose naming goes through
        // GetBoardNode, so the board object also takes the node name, for example 10:0 for x 10.
        Semaphore MakeSemaphore(float x, RailroadDirection direction)
        {
            var semaphore = ScriptableObject.CreateInstance<Semaphore>();
            semaphore.BoardSemaphore = Make<BoardSemaphore>();
            semaphore.BoardSemaphore.Colors = colors;
            semaphore.BoardSemaphore.Semaphore = semaphore;
            semaphore.Direction = direction;
            semaphore.Type = Semaphore.SemaphoreType.Main;
            semaphore.InitSemaphore(new Vector2(x, 0));
            return semaphore;
        }
        // Points sit on y 0 at x 0, 10, 20 and 30, so the loop below makes three tracks 10 long:
        // 0–10, 10–20 and 20–30.
        var trackEnd = ScriptableObject.CreateInstance<TrackEnd>();
        trackEnd.InitTrackEnd(new Vector2(0, 0));
        var semaphoreA = MakeSemaphore(10, RailroadDirection.East);
        var semaphoreB = MakeSemaphore(20, RailroadDirection.East);
        var sink = ScriptableObject.CreateInstance<Sink>();
        sink.InitTrackEnd(new Vector2(30, 0));
        var points = new Point[] {trackEnd, semaphoreA, semaphoreB, sink};
        for (var i = 0; i < points.Length - 1; i++)
        {
            var track = MakeTrack(points[i].GridPoint.x, points[i + 1].GridPoint.x);
            // Links both ways: the track learns its end points and each point adds the track, so
            // semaphore A ends up with the 0–10 and 10–20 tracks in that order.
            new[] {points[i], points[i + 1]}.ForEach(point =>
            {
                track.AddNeighbour(point);
                point.AddConnection(track);
            });
        }
        // Registers the four points and three tracks under their names; AddNode uses
        // Dictionary.Add, so two nodes with the same name make this throw.
        points.Concat<Node>(tracks).ForEach(GameController.NodeRepository.AddNode);

        var station = ScriptableObject.CreateInstance<Station>();
        station.Name = "Castle";
        station.LevelChar = 'C';
        // Index 1 is set on both sides: the station's track slot and the track's station.
        station.Tracks[1] = tracks.Last();
        tracks.Last().SetStation(station, 1);
        GameController.StationRepository.AddStation(station);

        // One stop at the Castle on the last track heading east, leaving two minutes after
        // arrival, for example 08:00:05 to 08:02:05.
        ScheduledTrain Scheduled(string reportingNumber, TimeSpan arrival) => new ScheduledTrain(reportingNumber, 33.3f,
            new List<StationVisit> {new StationVisit(arrival, arrival.Add(TimeSpan.FromMinutes(2)), station, tracks.Last(), true, RailroadDirection.East)},
            new List<Vehicle> {new Locomotive(), new PassengerCar()}, false, null);
        timetable.AddTrain(Scheduled("R 101", new TimeSpan(8, 0, 5)));
        timetable.AddTrain(Scheduled("R 103", new TimeSpan(8, 30, 0)));

        List<Node> route = null;
        // Keeps the first parameter of the latest pathCreated event, so route prints none until
        // such an event fires.
        EventManager.StartListening("pathCreated", parameters => route = (List<Node>) parameters[0]);

        // Prints one block per step; the timeline's lines are joined with commas so each HUD part
        // stays on one output line.
        void PrintHud(string step)
        {
            Console.WriteLine($"== {step}");
            Console.WriteLine($"clock: {timeInfo.timeText.text} ({gameController.CurrentGameMode})");
            foreach (var content in new[] {trainsPanel.AtSemaphoreContent, trainsPanel.WaitingToEnterContent, trainsPanel.JustArrivedContent})
            {
                var rows = Enumerable.Range(0, content.transform.childCount)
                    .Select(i => content.transform.GetChild(i).GetComponent<TrainsPanelItem>())
                    .Select(item => $"[{item.ReportingNumber.text} {item.Destination.text} {item.Speed.text}]");
                Console.WriteLine($"trains {content.name}: {string.Join(" ", rows)}");
            }
            Console.WriteLine(stationInfo.gameObject.activeSelf
                ? $"station info: {stationInfo.StationName.text}, auto accept {stationInfo.AutoAcceptToggle.isOn}" +
                  $" (editable {stationInfo.AutoAcceptToggle.interactable}), timeline [{stationInfo.Timeline.Text.text.Replace("\n", ", ")}]"
                : "station info: hidden");
            Console.WriteLine($"research: {researchItem.Title.text} {researchItem.ProgressText.text} [{researchItem.ResearchButtonText.text}]," +
                              $" button colour {researchController.ButtonImage.color}");
            Console.WriteLine(modalDialog.IsEnabled()
                ? $"dialog: {modalDialog.TitleText.text}: {modalDialog.ContentText.text} [{modalDialog.ContinueButtonText.text}]"
                : "dialog: closed");
            Console.WriteLine("semaphores: " + string.Join(", ", new[] {semaphoreA, semaphoreB}.Select(semaphore =>
                $"{semaphore.Name} {semaphore.BoardSemaphore.VisualState}")));
            Console.WriteLine("tracks: " + string.Join(", ", tracks.Select(track =>
                $"{track.Name} {track.AllocationState} {track.BoardTrack.VisualState}")));
            Console.WriteLine("route: " + (route == null ? "none" : string.Join(" ", route.Select(node => node.Name))));
        }

        // Sends Awake once to each registered object in creation order, so GameController.Current
        // is set before the first Frame.
        Scene.ToList().ForEach(gameObject => gameObject.SendMessage("Awake"));
        researchItem.SetResearchItem(researchController.ResearchProgress[ResearchController.Research.AutomaticRouting].First());
        // One frame after resetting the clock lets every Update write its text before the first
        // print.
        timeController.ResetTime();
        Frame();
        PrintHud("Scene loaded");

        gameController.CurrentGameMode = GameController.GameMode.Simulation;
        // At half a second of deltaTime per frame, the loop stops on the first frame after which
        // the train controller lists a waiting train.
        while (!trainController.WaitingToEnter.Any())
        {
            Frame();
        }
        PrintHud("Simulation until the timetable releases a train");

        // Clicks the first row under the waiting list, as the player would on the trains panel.
        trainsPanel.WaitingToEnterContent.transform.GetChild(0).GetComponent<TrainsPanelItem>().OnClick();
        Frame();
        PrintHud("Clicked the waiting train");

        routingController.NodeSelectedForRoute(semaphoreA);
        Frame();
        PrintHud("Selected semaphore " + semaphoreA.Name);

        // Under the shown Interlocking rules, a search from A facing east enters the track heading
        // east from it. It stops at that track's far end if that end is semaphore B, which faces
        // east too. The first track marked as a possible destination is then picked.
        routingController.NodeSelectedForRoute(tracks.First(track => track.BoardTrack.VisualState == VisualState.PossibleRouteDestination));
        Frame();
        PrintHud("Picked a highlighted destination");

        // Starts the research shown in the panel item, then advances it twice before one frame
        // refreshes its progress text.
        researchItem.ReseachButtonClicked();
        researchController.Advance();
        researchController.Advance();
        Frame();
        PrintHud("Started a research and advanced it twice");

        // The continue action only prints a line, which appears in the output if Continue runs it.
        modalDialog.ShowModalDialog("Castle", "R 101 waits to enter.", () => Console.WriteLine("(continue action ran)"));
        Frame();
        PrintHud("Opened a dialog");

        modalDialog.ContinueClicked();
        Frame();
        // Two half-second frames make the one second named in the printed step.
        Frame();
        PrintHud("Pressed Continue, a second later");
    }
}
