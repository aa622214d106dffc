using System;
using System.IO;
using UnityEngine.Purchasing;

// Plays the start's own scene as a user would: a new save folder, then typed commands. What the game
// prints is kept, so a test reads it as the user reads the console.
public class Play : IDisposable {
	public readonly string save = Path.Combine(Path.GetTempPath(), "cupshot-" + Guid.NewGuid());
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	Commands game;

	public Play(int seed = 1) {
		Directory.CreateDirectory(save);
		Environment.SetEnvironmentVariable("SAVE_DIR", save);
		Environment.SetEnvironmentVariable("RANDOM_SEED", seed.ToString());
		Console.SetOut(output);
		game = new Commands();
	}

	// Runs the commands; returns what they printed.
	public string Run(params string[] lines) {
		var from = output.GetStringBuilder().Length;
		foreach (var line in lines) game.Run(line);
		return output.ToString().Substring(from);
	}

	// The app closed and started again on the same save folder.
	public string Restart() {
		var from = output.GetStringBuilder().Length;
		game = new Commands();
		return output.ToString().Substring(from);
	}

	// Tap Play and wait until the first ball lies in the lever.
	public string StartGame() {
		return Run("tap PlayButton", "wait 2");
	}

	// Pull the lever back and let it fire, then the ball hits what is named.
	public string Shoot(string into) {
		return Run("hold 0.5", "wait 0.5", "hit " + into, "wait 2");
	}

	// A completed no-ads purchase: the billing stand-in never gives one, so the test calls the store
	// listener itself.
	public string BuyNoAds() {
		var from = output.GetStringBuilder().Length;
		Commands.Find("PurchaseManager").GetComponent<PurchaseManager>().ProcessPurchase(new PurchaseEventArgs(new Product(
			new ProductDefinition(PurchaseManager.NO_ADS_PRODUCT_ID, ProductType.NonConsumable))));
		return output.ToString().Substring(from);
	}

	public void Dispose() {
		Console.SetOut(console);
		Directory.Delete(save, true);
	}
}
