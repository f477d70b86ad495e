// The start: builds the scene and runs the game's frames in real time, taking the player's typed
// lines (or a file piped in) as the hands on the screen. The end of the input ends the game.
using System;
using System.Collections.Concurrent;
using System.Threading;

Session session = new Session();
BlockingCollection<string> lines = new BlockingCollection<string>();
new Thread(() => {
	string line;
	while ((line = Console.ReadLine()) != null) {
		lines.Add(line);
	}
	lines.Add("quit");
}) { IsBackground = true }.Start();

while (true) {
	if (!lines.TryTake(out string line)) {
		session.Frame();
	} else {
		if (Console.IsInputRedirected) {
			Console.WriteLine("> " + line);
		}
		if (!session.Do(line)) {
			break;
		}
	}
}
