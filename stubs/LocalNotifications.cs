// Stand-in for device local notifications: keeps the pending ones and prints each one scheduled.
// API: LocalNotifications.Schedule(int id, DateTime when, string title, string text) (replaces a pending one with the same id); LocalNotifications.Cancel(int id); LocalNotifications.Pending (id -> DateTime).
using System;
using System.Collections.Generic;

public static class LocalNotifications {
	public static readonly Dictionary<int, DateTime> Pending = new Dictionary<int, DateTime>();
	public static void Schedule(int id, DateTime when, string title, string text) {
		Pending[id] = when;
		Console.WriteLine("[notification] " + title + ": " + text + " at " + when.ToString("yyyy-MM-dd HH:mm:ss"));
	}
	public static void Cancel(int id) { Pending.Remove(id); }
}
