/*
 * Keeps the player's transform and two lists of event-object names in one ES2 save file, each
 * value under its own MD5-hashed tag. Other code records names through the static add methods.
 * Save writes a count and then one entry per index. Load reads these back and invokes each named
 * object's collider event again, running time at 100x with audio muted until a coroutine restores
 * both. Start must run before any add call, because the lists are only created there.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public class Store : MonoBehaviour
{
  /// <summary>
  /// Base name of the save file. Every key built by createQuery points into it, and delete removes
  /// the whole file.
  /// </summary>
  public const string filename = "save.dat";

  // already event done for ignore list
  private static readonly string[] ignore_list = new String[] { "Arrow", "Arrow 1F", "Safety" };

  /// <summary>
  /// Static, so the add methods need no instance. Both lists are null until Start creates them, and
  /// load replaces them entirely.
  /// </summary>
  private static List<string> enter_events;
  private static List<string> exit_events;
  private float time_scale = 1.0F;
  private float volume = 1.0F;

  void Start()
  {
    enter_events = new List<string>();
    exit_events = new List<string>();
  }

  /// <summary>
  /// Turns a short tag into an ES2 query. The tag's UTF-8 MD5 digest becomes 32 lowercase hex
  /// characters, appended after the filename with the encryption flag and password, so each tag
  /// maps to one stable key.
  /// </summary>
  private string createQuery(string tag)
  {
    byte[] bs   = Encoding.UTF8.GetBytes (tag);
    var md5     = new MD5CryptoServiceProvider ();
    var hash    = md5.ComputeHash (bs);
    md5.Clear ();
    var builder = new StringBuilder ();
    foreach (var b in hash) {
      builder.Append (b.ToString ("x2"));
    }
    return filename + "?encrypt=true&password=YOUR_SAVE_PASSWORD&tag=" + builder;
  }
  
  public void load()
  {
    if (!ES2.Exists (filename)) {
      return;
    }
    Debug.Log ("load");

    // Saves the current time scale and volume so wait can put them back. At 100x, time-driven
    // effects started by the events invoked below finish quickly and unheard.
    time_scale = Time.timeScale;
    volume     = AudioListener.volume;
    Time.timeScale = 100.0F;
    AudioListener.volume = 0.0F;

    var player = GameObject.Find ("Player");
    if (player != null) {
      ES2.Load<Transform> (createQuery ("pltr"), player.transform);
    }

    // Entries are read by index up to the stored count. A missing index is skipped rather than
    // ending the loop, so the list can come back shorter than the count.
    if (ES2.Exists (createQuery ("evrc"))) {
      var rc = ES2.Load<int> (createQuery ("evrc"));
      enter_events = new List<String> ();
      for (var i = 0; i < rc; i++) {
        if (ES2.Exists (createQuery ("evr" + i))) {
          var v = ES2.Load<String> (createQuery ("evr" + i));
          enter_events.Add (v);
        }
      }
      // A name with no matching object, or whose object lacks the component, is passed over
      // without error.
      foreach (var t_tag in enter_events) {
        var ec = GameObject.Find (t_tag);
        if (ec != null && ec.GetComponent<EventColliderEnter> () != null) {
          ec.GetComponent<EventColliderEnter> ().collideEvent.Invoke ();
        }
      }
    }
    if (ES2.Exists (createQuery ("evxc"))) {
      var xc = ES2.Load<int> (createQuery ("evxc"));
      exit_events = new List<String> ();
      for (var i = 0; i < xc; i++) {
        if (ES2.Exists (createQuery ("evx" + i))) {
          var v = ES2.Load<String> (createQuery ("evx" + i));
          exit_events.Add (v);
        }
      }
      foreach (var t_tag in exit_events) {
        var ec = GameObject.Find (t_tag);
        if (ec != null && ec.GetComponent<EventColliderExit> () != null) {
          ec.GetComponent<EventColliderExit> ().collideEvent.Invoke ();
        }
      }
    }
    // WaitForSeconds counts scaled time, so 100 seconds at timeScale 100 pass in about one real
    // second, unless an invoked event changes timeScale.
    StartCoroutine (wait (100.0F));
  }

  public void save()
  {
    Debug.Log ("save");

    var player = GameObject.Find ("Player");
    if (player != null) {
      ES2.Save (player.transform, createQuery ("pltr"));
    }

    // Indexes are written from 0 to Count-1 after the count, matching what load reads. Entries
    // from an earlier, longer save stay in the file but lie past the new count.
    if (enter_events != null) {
      var rc = enter_events.Count;
      ES2.Save (rc, createQuery ("evrc"));
      foreach (var t in enter_events.Select ((v, i) => new{ i = i, v = v })) {
        ES2.Save (t.v, createQuery ("evr" + t.i));
      }
    }

    if (exit_events != null) {
      var xc = exit_events.Count;
      ES2.Save (xc, createQuery ("evxc"));
      foreach (var t in exit_events.Select ((v, i) => new{ i = i, v = v })) {
        ES2.Save (t.v, createQuery ("evx" + t.i));
      }
    }
  }

  public static void delete() {
    if (ES2.Exists (filename)) {
      ES2.Delete (filename);
    }
  }
  
  /// <summary>
  /// Ignored names and names already recorded are dropped, so each name is stored once. This throws
  /// if Start has not yet created the list.
  /// </summary>
  public static void addEnterEvent(String ev) {
    if (ignore_list.Contains (ev)) {
      return;
    }
    if (!enter_events.Contains (ev)) {
      enter_events.Add (ev);
    }
  }

  public static void addExitEvent(String ev) {
    if (ignore_list.Contains (ev)) {
      return;
    }
    if (!exit_events.Contains (ev)) {
      exit_events.Add (ev);
    }
  }
  
  /// <summary>
  /// Puts back the time scale and volume that load saved, once the delay ends.
  /// </summary>
  private IEnumerator wait(float time)
  {
    yield return new WaitForSeconds (time);
    Time.timeScale       = time_scale;
    AudioListener.volume = volume;
  }
}
