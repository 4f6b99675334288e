/*
 * Defines the fixed set of command verbs and gives each one two flags. The string constants in
 * Command are the keys of a dictionary of attributes. Each static getter builds a new KnownVerb by
 * looking up its constant in that dictionary when the getter is called. Because every access
 * allocates a new object, two reads of the same verb are different references, so compare Name
 * instead. In the table, only the three launch verbs require initialization, and only initialize
 * is not user-facing.
 */
using System.Collections.Generic;

namespace Dalrilio.Conduit.Client.Types {
  /// <summary>
  /// Because this is a value type, a default instance has both flags false, and Attributes hands
  /// out copies.
  /// </summary>
  public struct KnownVerbAttributes {
    public bool RequiresInitialize;
    public bool UserFacing;
  }

  public class KnownVerb {

    public class Command {
      public const string LaunchDirect = "launchdirect";
      public const string Launch = "launch";
      public const string LaunchBasic = "launchbasic";
      public const string Show = "show";
      public const string Hide = "hide";
      public const string Close = "close";
      public const string Quit = "quit";
      public const string Initialize = "initialize";
    }

    /// <summary>
    /// The constructor is private, so instances come only from the static getters, which pair each
    /// name with its map entry.
    /// </summary>
    private KnownVerb(string name, KnownVerbAttributes attributes) {
      Name = name;
      Attributes = attributes;
    }


    public string Name { get; private set; }
    public KnownVerbAttributes Attributes { get; private set; }

    public static KnownVerb LaunchDirect {
      get { return new KnownVerb(Command.LaunchDirect, NameAttributeMap[Command.LaunchDirect]); }
    }

    public static KnownVerb Launch {
      get { return new KnownVerb(Command.Launch, NameAttributeMap[Command.Launch]); }
    }

    public static KnownVerb LaunchBasic {
      get { return new KnownVerb(Command.LaunchBasic, NameAttributeMap[Command.LaunchBasic]); }
    }

    public static KnownVerb Show {
      get { return new KnownVerb(Command.Show, NameAttributeMap[Command.Show]); }
    }

    public static KnownVerb Hide {
      get { return new KnownVerb(Command.Hide, NameAttributeMap[Command.Hide]); }
    }

    public static KnownVerb Close {
      get { return new KnownVerb(Command.Close, NameAttributeMap[Command.Close]); }
    }

    public static KnownVerb Quit {
      get { return new KnownVerb(Command.Quit, NameAttributeMap[Command.Quit]); }
    }

    public static KnownVerb Initialize {
      get { return new KnownVerb(Command.Initialize, NameAttributeMap[Command.Initialize]); }
    }

    /// <summary>
    /// The keys match the Command constants under the default case-sensitive string comparison, so
    /// looking up "Launch" throws KeyNotFoundException. The getters read this map on every access,
    /// so a change to an entry shows up in every verb built afterwards.
    /// </summary>
    public static readonly Dictionary<string, KnownVerbAttributes> NameAttributeMap = new Dictionary<string, KnownVerbAttributes>() {
        { Command.LaunchDirect, new KnownVerbAttributes() { RequiresInitialize = true, UserFacing = true } },
        { Command.Launch, new KnownVerbAttributes() { RequiresInitialize = true, UserFacing = true } },
        { Command.LaunchBasic, new KnownVerbAttributes() { RequiresInitialize = true, UserFacing = true } },
        { Command.Show, new KnownVerbAttributes() { RequiresInitialize = false, UserFacing = true } },
        { Command.Hide, new KnownVerbAttributes() { RequiresInitialize = false, UserFacing = true } },
        { Command.Close, new KnownVerbAttributes() { RequiresInitialize = false, UserFacing = true } },
        { Command.Quit, new KnownVerbAttributes() { RequiresInitialize = false, UserFacing = true } },
        { Command.Initialize, new KnownVerbAttributes() { RequiresInitialize = false, UserFacing = false } },
    };
  }
}
