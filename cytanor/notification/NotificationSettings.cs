/*
 * Holds a map from a key to a map of dispatcher names to on/off flags, plus a grouping flag;
 * ExternalDispatcherTokenizer reads it from JSON and collects each outer key that has an enabled
 * non-web dispatcher.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.notification
{
    [SourceFile("SourceFile")]
    [JsonData(new object[] {(byte) 64, "Lcom/solrivik/annotations/JsonData;"})]
    public class NotificationSettings : Object
    {
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Boolean;>;>;")]
        private Map activeStatesMap;

        // The parameterless constructor sets this to true, so settings built that way group until
        // setGrouping(false) is called.
        private bool grouping;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Boolean;>;>;Z)V")]
        [LineNumberTable(new byte[] {159, 135, 129, 67, 233, 50, 232, 79, 104, 104})]
        public NotificationSettings(Map activeStatesMap, bool grouping)
        {
            int num = !grouping ? 0 : 1;
            // This true is overwritten two lines below, so the stored flag always ends equal to
            // the grouping argument.
            this.grouping = true;
            this.activeStatesMap = activeStatesMap;
            this.grouping = num != 0;
        }

        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Boolean;>;>;")]
        [LineNumberTable(40)]
        public virtual Map getActiveStatesMap()
        {
            // Returns the stored reference, which may be null, as when built with a null map;
            // ExternalDispatcherTokenizer substitutes an empty map in that case.
            return this.activeStatesMap;
        }

        /// <summary>Required for serialization</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 137, 130, 233, 58, 232, 71})]
        private NotificationSettings()
        {
            this.grouping = true;
        }

        [LineNumberTable(48)]
        public virtual bool isGrouping()
        {
            return this.grouping;
        }

        [LineNumberTable(new byte[] {159, 128, 65, 67, 104})]
        public virtual void setGrouping(bool grouping)
        {
            int num = !grouping ? 0 : 1;
            this.grouping = num != 0;
        }
    }
}
