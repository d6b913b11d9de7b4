/*
 * Supplies the configuration-editor structure for two component areas: plugin activation and
 * outgoing email. The framework calls the add*To methods to build groups, categories, property
 * groups, conditions and properties, then calls validate, action and save as the user edits. The
 * plugin selection is stored under PLUGINS_ACTIVATED as a JSON map of plugin id to boolean.
 * createPluginSelectionNodeTree turns that map and the plugin manager's descriptions into a
 * grouped tree for display. The edited tree comes back as JSON that pluginSelectionFromString and
 * setState flatten into a map, which createPluginModel expands with required dependencies before
 * it is compared or saved. Email settings get visibility and port conditions, a probe-based test
 * action and an encrypted password.
 */
using cytanor.config.structure.model;
using cytanor.config.structure.provider;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.mail;
using cytanor.plugin;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cytanor.config.structure.core
{

    /// <summary>
    /// Adds a plugins category and an email category under the components group; most of the string
    /// keys below also serve as message keys passed to translate for their labels.
    /// </summary>
    public class CoreComponentsStructureProvider : AbstractStructureProvider
    {

        private const string CATEGORY_PLUGINS = "category.plugins";
        private const string GROUP_PLUGINS = "group.plugins";

        private const string CATEGORY_EMAIL = "category.email";
        private const string GROUP_EMAIL_SETTINGS = "mail.propgroup.settings";
        private const string GROUP_EMAIL_SECURITY = "mail.propgroup.security";
        private const string GROUP_EMAIL_SENDER = "mail.propgroup.sender";
        /// <summary>
        /// Key of the button attached to the sender property group; action() switches on the same
        /// string, so both must stay equal.
        /// </summary>
        private const string ACTION_TEST_EMAIL = "action.testemail";

        /// <summary>
        /// Guides Json when it rebuilds the tree posted back by the editor. Each node's "details"
        /// field is read as a HashMap, and inside that map the "dependencies" and
        /// "optionalDependencies" entries become ArrayLists of LocalizedKey. These are the same
        /// shapes createPluginSelectionNodeTree puts there, and every other field or key falls back
        /// to the base resolver.
        /// </summary>
        private class Resolver : JsonTypeResolver
        {

            protected internal override java.lang.reflect.Type getGenericType( object obj, java.lang.reflect.Field @field )
            {
                if ("details".Equals( @field.getName() ))
                {
                    return ikvm.@internal.ClassLiteral<java.util.HashMap>.Value;
                }
                return base.getGenericType( obj, @field );
            }

            /// <summary>
            /// Called per map entry with its key, so the two dependency lists are recognised by key
            /// name alone.
            /// </summary>
            protected internal override java.lang.reflect.Type getMapValueType( object key, java.lang.reflect.Type valueGenericType )
            {
                if ("dependencies".Equals( key ))
                {
                    return new JsonParameterizedType( ikvm.@internal.ClassLiteral<java.util.ArrayList>.Value, new java.lang.reflect.Type[] { ikvm.@internal.ClassLiteral<LocalizedKey>.Value } );
                }
                if ("optionalDependencies".Equals( key ))
                {
                    return new JsonParameterizedType( ikvm.@internal.ClassLiteral<java.util.ArrayList>.Value, new java.lang.reflect.Type[] { ikvm.@internal.ClassLiteral<LocalizedKey>.Value } );
                }
                return base.getMapValueType( key, valueGenericType );
            }
        }

        /// <summary>
        /// Sorts the list in place by display name using Java's case-insensitive compare. The
        /// elements are copied out with LINQ, the list is cleared and refilled, so any holder of
        /// the same ArrayList sees the new order. OrderBy is stable, so "beta", "Alpha", "alpha"
        /// becomes "Alpha", "alpha", "beta" with the two equal names keeping their earlier order. A
        /// non-LocalizedKey element makes Cast throw.
        /// </summary>
        private static void sortByDisplayName( java.util.ArrayList keys )
        {
            List<LocalizedKey> sorted = keys.toArray().Cast<LocalizedKey>().OrderBy( lk => lk.getDisplayName(), Comparer<String>.Create( ( name1, name2 ) => java.lang.String.instancehelper_compareToIgnoreCase( name1, name2 ) ) ).ToList();
            keys.clear();
            foreach ( LocalizedKey lk in sorted )
            {
                keys.add( lk );
            }
        }

        /// <summary>
        /// Builds the tree shown in the plugins category. The root is keyed by the core plugin id.
        /// A plugin with a group id goes under a group node created the first time that id is seen;
        /// other plugins hang off the root. Each plugin leaf carries a details map with value,
        /// description, state and version, plus error, dependencies, optionalDependencies and
        /// permissions when they apply.
        /// </summary>
        private TreeConfigPropertyNode createPluginSelectionNodeTree( ConfigStructureSettings css )
        {
            ServerPluginManager spm = ServerPluginManager.getInstance();
            // Reads the stored value rather than the edited one, so the tree reflects the last
            // saved selection.
            var selectionJsonString = css.getOriginalValue( ConfigKey.PLUGINS_ACTIVATED );
            java.util.Map selectionMap;
            try
            {
                selectionMap = (java.util.Map)new Json().fromJson( selectionJsonString, ikvm.@internal.ClassLiteral<java.util.Map>.Value );
            }
            catch ( Exception err )
            {
                // On a parse failure the map is empty, so every plugin falls back to its default
                // state below; the error is logged instead of thrown, so the page still renders.
                selectionMap = new java.util.HashMap();
                LogManager.getConfigLogger().error( err );
            }
            // The set of currently loaded plugins only feeds the "state" detail, not the selection
            // value.
            java.util.HashSet loadedPlugins = new java.util.HashSet( java.util.Arrays.asList( spm.getLoadedPlugins() ) );
            String corePluginId = spm.getCorePluginId();
            TreeConfigPropertyNode all = new TreeConfigPropertyNode( corePluginId, null, null );

            java.util.HashMap groupMap = new java.util.HashMap();
            String[] ids = spm.getAvailablePlugins();
            // Sorting the ids fixes the order in which plugins and group nodes are visited.
            java.util.Arrays.sort( ids );
            foreach ( String id in ids )
            {
                // The core plugin, core-flagged plugins and hidden plugins are never offered as
                // choices, so they never appear as tree leaves.
                if ( corePluginId.Equals( id ) )
                {
                    continue;
                }
                ServerPluginDescription psd = spm.getPluginDescription( id );
                java.util.List flags = psd.getFlags();
                if ( flags.contains( "core" ) )
                {
                    continue;
                }
                if ( flags.contains( "hidden" ) )
                {
                    continue;
                }
                TreeConfigPropertyNode group = all;

                String groupID = psd.getGroup();
                if ( !java.lang.String.instancehelper_isEmpty( groupID ) )
                {
                    TreeConfigPropertyNode g = (TreeConfigPropertyNode)groupMap.get( groupID );
                    if ( g == null )
                    {
                        // A group node gets an empty key, which setState skips, so groups add no
                        // entry to the selection map while their children are still walked.
                        g = new TreeConfigPropertyNode( "", psd.getDisplayName( "group", css.getLocale() ), null );
                        groupMap.put( groupID, g );
                        group.add( g );
                    }
                    group = g;
                }

                java.util.HashMap values = new java.util.HashMap();
                bool state;
                // An id absent from the stored map, such as a newly installed plugin, defaults to
                // selected unless it is flagged "optional". For example, an "optional" plugin
                // missing from the map shows "false", and any plugin stored as false also shows
                // "false".
                java.lang.Boolean sel = (java.lang.Boolean)selectionMap.get( id );
                if ( sel == null )
                {
                    state = !flags.contains( "optional" );
                }
                else
                {
                    state = sel.booleanValue();
                }
                // Stored as the string "true" or "false"; setState reads it back with
                // Boolean.valueOf.
                values.put( "value", java.lang.Boolean.toString( state ) );
                values.put( "description", psd.getDescription( css.getLocale() ) );
                // "state" tells whether the plugin is running now, independent of "value", so a
                // plugin can be selected yet "off" until a restart.
                values.put( "state", !loadedPlugins.contains( id ) ? "off" : "on" );
                values.put( "version", psd.getVersionString() );

                // The load error is either an Exception, turned into a readable text, or a
                // fail-cause enum value with its own message key; any other value adds no "error"
                // entry.
                Object loadError = spm.getPluginLoadError( id );
                if ( loadError is Exception )
                {
                    values.put( "error", StringFunctions.getUserFriendlyErrorMessage( (Exception)loadError ) );
                }
                else if ( loadError == ServerPluginManager.PluginLoadFailCause.DEPENDENCY )
                {
                    values.put( "error", translate( css, "plugin.error.dependency" ) );
                }
                else if ( loadError == ServerPluginManager.PluginLoadFailCause.VERSION )
                {
                    values.put( "error", translate( css, "plugin.error.version" ) );
                }

                // Required dependencies skip the core plugin and core or hidden plugins, which the
                // user cannot toggle. An id with no description is still listed under its raw id,
                // so a missing requirement stays visible.
                java.util.List dependencyIds = psd.getDependencyIds();
                if ( dependencyIds != null && dependencyIds.size() > 0 )
                {
                    java.util.ArrayList dependencies = new java.util.ArrayList();
                    java.util.Iterator i = dependencyIds.iterator();
                    while ( i.hasNext() )
                    {
                        String dependencyId = (String)i.next();
                        if ( corePluginId.Equals( dependencyId ) )
                        {
                            continue;
                        }
                        ServerPluginDescription dependency = spm.getPluginDescription( dependencyId );
                        if ( dependency != null )
                        {
                            java.util.List dependencyFlags = dependency.getFlags();
                            if ( dependencyFlags.contains( "core" ) )
                            {
                                continue;
                            }
                            if ( dependencyFlags.contains( "hidden" ) )
                            {
                                continue;
                            }
                        }
                        String name = dependency == null ? dependencyId : dependency.getDisplayName( "id", css.getLocale() );
                        dependencies.add( new LocalizedKey( dependencyId, name ) );
                    }
                    sortByDisplayName( dependencies );
                    values.put( "dependencies", dependencies );
                }
                // Unlike required dependencies, an optional dependency with no description is
                // dropped.
                java.util.List dependencyOptionalIds = psd.getOptionalDependencyIds();
                if ( dependencyOptionalIds != null && dependencyOptionalIds.size() > 0 )
                {
                    java.util.ArrayList dependencies = new java.util.ArrayList();
                    java.util.Iterator i = dependencyOptionalIds.iterator();
                    while ( i.hasNext() )
                    {
                        String dependencyId = (String)i.next();
                        if ( corePluginId.Equals( dependencyId ) )
                        {
                            continue;
                        }
                        ServerPluginDescription dependency = spm.getPluginDescription( dependencyId );
                        if ( dependency == null )
                        {
                            continue;
                        }
                        java.util.List dependencyFlags = dependency.getFlags();
                        if ( dependencyFlags.contains( "core" ) )
                        {
                            continue;
                        }
                        if ( dependencyFlags.contains( "hidden" ) )
                        {
                            continue;
                        }
                        dependencies.add( new LocalizedKey( dependencyId, dependency.getDisplayName( "id", css.getLocale() ) ) );
                    }
                    sortByDisplayName( dependencies );
                    values.put( "optionalDependencies", dependencies );
                }

                java.util.List permissions = psd.getPermissions();
                if ( permissions != null && permissions.size() > 0 )
                {
                    java.util.ArrayList perms = new java.util.ArrayList();
                    java.util.Iterator i = permissions.iterator();
                    while ( i.hasNext() )
                    {
                        String permission = (String)i.next();
                        // Permissions use the raw string as both key and display name, so they
                        // sort by the permission text itself.
                        perms.add( new LocalizedKey( permission, permission ) );
                    }
                    sortByDisplayName( perms );
                    values.put( "permissions", perms );
                }

                // The leaf key is the plugin id; setState later maps that key to the leaf's
                // "value".
                TreeConfigPropertyNode plugin = new TreeConfigPropertyNode( id, psd.getDisplayName( "id", css.getLocale() ), values );
                group.add( plugin );
            }
            // The finished root is handed to addTreeTo for display and, in validate, to setState
            // for comparison.
            all.sort();
            return all;
        }

        /// <summary>
        /// Parses the editor's JSON tree with Resolver and flattens it to an id-to-Boolean map.
        /// There is no catch here, so a malformed string throws out to validate or save.
        /// </summary>
        private java.util.Map pluginSelectionFromString( String str )
        {
            TreeConfigPropertyNode plugins = (TreeConfigPropertyNode)new Json().fromJson( str, ikvm.@internal.ClassLiteral<TreeConfigPropertyNode>.Value, new Resolver() );
            java.util.Map map = new java.util.HashMap();
            setState( plugins, map );
            return map;
        }

        /// <summary>
        /// Walks the tree depth first, starting at the root's children, so the root's own key, the
        /// core plugin id, is never added. Each child with a non-empty key puts key to
        /// Boolean.valueOf of its "value" detail, which is true only for "true" in any letter case
        /// and false for null or anything else. Existing entries in the map are overwritten, which
        /// validate relies on when it overlays a tree onto a parsed map.
        /// </summary>
        private static void setState( TreeConfigPropertyNode tcpn, java.util.Map m )
        {
            java.util.Iterator it = tcpn.iterator();
            while ( it.hasNext() )
            {
                TreeConfigPropertyNode tcpnChild = (TreeConfigPropertyNode)it.next();
                var key = tcpnChild.getKey();
                if ( !java.lang.String.instancehelper_isEmpty( key ) )
                {
                    var details = tcpnChild.getDetails();
                    m.put( key, java.lang.Boolean.valueOf( (String)details.get( "value" ) ) );
                }
                setState( tcpnChild, m );
            }
        }

        /// <summary>
        /// Produces the selection that is saved or compared. It starts from the flattened edited
        /// tree and forces the core plugin and loaded core-flagged plugins on. It then enables
        /// missing required dependencies until a pass adds nothing, and finally derives each hidden
        /// plugin's state from its dependencies. Notes about added or missing dependencies are
        /// gathered into failMessage along the way.
        /// </summary>
        private java.util.Map createPluginModel( String str, java.util.ArrayList al, ConfigStructureSettings css )
        {
            java.util.Map selectionMap = pluginSelectionFromString( str );

            java.lang.StringBuilder failMessage = new java.lang.StringBuilder();
            ServerPluginManager spm = ServerPluginManager.getInstance();
            // Needed because setState never puts the root, which is the core plugin.
            selectionMap.put( spm.getCorePluginId(), java.lang.Boolean.TRUE );
            String[] loadedPlugins = spm.getLoadedPlugins();
            foreach ( String id in loadedPlugins )
            {
                ServerPluginDescription psd = spm.getPluginDescription( id );
                // Only loaded plugins are checked here, and each one is assumed to have a
                // description.
                if ( psd.getFlags().contains( "core" ) )
                {
                    selectionMap.put( id, java.lang.Boolean.TRUE );
                }
            }
            java.util.HashMap m;
            // Fixed-point loop. Each pass gathers newly needed dependencies in m and merges them
            // after the pass, since putting into selectionMap while iterating its entrySet would
            // break the iterator. If A is selected, A needs B and B needs C, pass one adds B, pass
            // two adds C, and pass three adds nothing, so the loop ends.
            do
            {
                m = new java.util.HashMap();
                java.util.Iterator i = selectionMap.entrySet().iterator();
                while ( i.hasNext() )
                {
                    java.util.Map.Entry entry = (java.util.Map.Entry)i.next();
                    java.lang.Boolean v = (java.lang.Boolean)entry.getValue();
                    // An unselected entry pulls in no dependencies; every value is assumed to be a
                    // non-null Boolean.
                    if ( !v.booleanValue() )
                    {
                        continue;
                    }
                    String id1 = (String)entry.getKey();
                    ServerPluginDescription psd = spm.getPluginDescription( id1 );
                    // Entries without a description are skipped, and hidden plugins are skipped
                    // here because the loop after this one sets their state.
                    if ( psd != null )
                    {
                        if ( psd.getFlags().contains( "hidden" ) )
                        {
                            continue;
                        }
                        java.util.List dependencies = psd.getDependencyIds();
                        java.util.Iterator j = dependencies.iterator();
                        while ( j.hasNext() )
                        {
                            String dependencyId = (String)j.next();
                            java.lang.Boolean b = (java.lang.Boolean)selectionMap.get( dependencyId );
                            if ( b != null && b.booleanValue() )
                            {
                                continue;
                            }
                            String name1 = psd.getDisplayName( "id", css.getLocale() );
                            ServerPluginDescription dependency = spm.getPluginDescription( dependencyId );
                            String msg;
                            if ( dependency != null )
                            {
                                // A hidden dependency is still switched on but produces no note,
                                // since the user cannot see it.
                                m.put( dependencyId, java.lang.Boolean.TRUE );
                                if ( dependency.getFlags().contains( "hidden" ) )
                                {
                                    continue;
                                }
                                String name2 = dependency.getDisplayName( "id", css.getLocale() );
                                msg = translate( css, "plugin.also.requires", name1, name2 );
                            }
                            else
                            {
                                // A dependency with no description cannot be enabled, so only a
                                // note is recorded and it is not put in m. That keeps it from
                                // extending the loop.
                                msg = translate( css, "plugin.need.missing", name1, dependencyId );
                            }

                            // A missing dependency yields the same note on every pass, so the text
                            // is only appended if it is not already present.
                            if ( failMessage.indexOf( msg ) < 0 )
                            {
                                failMessage.append( msg ).append( '\n' );
                            }
                        }
                    }
                }
                selectionMap.putAll( m );
            }
            while ( m.size() > 0 );
            // A loaded hidden plugin is enabled only if every one of its required dependencies is
            // now true. With no dependencies, enable stays 1, so the plugin is on. For example,
            // with A true and B absent, enable goes 1, then 1, then 0, giving false.
            String[] loadedPlugins2 = spm.getLoadedPlugins();
            foreach ( String id in loadedPlugins2 )
            {
                ServerPluginDescription psd = spm.getPluginDescription( id );
                if ( psd.getFlags().contains( "hidden" ) )
                {
                    java.util.List dependencies2 = psd.getDependencyIds();
                    int enable = 1;
                    java.util.Iterator i = dependencies2.iterator();
                    while ( i.hasNext() )
                    {
                        String dependencyId = (String)i.next();
                        java.lang.Boolean b = (java.lang.Boolean)selectionMap.get( dependencyId );
                        enable &= ( b != null && b.booleanValue() ) ? 1 : 0;
                    }
                    selectionMap.put( id, java.lang.Boolean.valueOf( enable != 0 ) );
                }
            }

            // When saving, al is null, so resolution still runs but no message is produced; during
            // validation the collected notes become one Warning message.
            if ( al != null && failMessage.length() > 0 )
            {
                // The closing hint is separated by a blank line, and the whole text becomes one
                // Warning tied to the plugin property.
                failMessage.append( "\n\n" ).append( translate( css, "plugin.enable.needing" ) );
                al.add( new ConfigValidationMsg( ConfigValidationMsg.Type.Warning, failMessage.ToString(), ConfigKey.PLUGINS_ACTIVATED ) );
            }

            // The map now also holds forced core entries, auto-enabled dependencies and
            // hidden-plugin states, so it can differ from what the user submitted.
            return selectionMap;
        }

        public override void addGroupsTo( java.util.Set groups, bool advanced, ConfigStructureSettings settings )
        {
            // The components group is only offered when isDesigner() returns false.
            if ( !isDesigner() )
            {
                groups.add( new ConfigGroup( 400, CATEGORY_GROUP_COMPONENTS, translate( settings, CATEGORY_GROUP_COMPONENTS ) ) );
            }
        }

        /// <summary>
        /// Both categories exist only under the components group; any other group key adds nothing.
        /// </summary>
        public override void addCategoriesTo( java.util.Set categories, String groupKey, bool advanced, ConfigStructureSettings settings )
        {
            switch ( groupKey )
            {
                case CATEGORY_GROUP_COMPONENTS:
                    categories.add( new ConfigCategory( 100, CATEGORY_PLUGINS, translate( settings, CATEGORY_PLUGINS ), "components-plugins" ) );
                    categories.add( new ConfigCategory( 400, CATEGORY_EMAIL, translate( settings, CATEGORY_EMAIL ), "components-email" ) );
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Icons are loaded as resources relative to this class; unknown category keys get null.
        /// </summary>
        public override java.net.URL getCategoryIcon( String categoryKey )
        {
            switch ( categoryKey )
            {
                case CATEGORY_PLUGINS:
                    return java.lang.Object.instancehelper_getClass( this ).getResource( "plugin_48.png" );
                case CATEGORY_EMAIL:
                    return java.lang.Object.instancehelper_getClass( this ).getResource( "email_server_out_48.png" );
                default:
                    return null;
            }
        }

        /// <summary>
        /// The plugin property group is created without a translated title, unlike the email
        /// groups. The sender group carries the test-email button that action() handles.
        /// </summary>
        public override void addPropertyGroupsTo( java.util.Set propertyGroups, String categoryKey, bool advanced, ConfigStructureSettings settings )
        {
            switch ( categoryKey )
            {
                case CATEGORY_PLUGINS:
                    propertyGroups.add( new ConfigPropertyGroup( 100, GROUP_PLUGINS ) );
                    return;
                case CATEGORY_EMAIL:
                    propertyGroups.add( new ConfigPropertyGroup( 300, GROUP_EMAIL_SETTINGS, translate( settings, GROUP_EMAIL_SETTINGS ) ) );
                    propertyGroups.add( new ConfigPropertyGroup( 400, GROUP_EMAIL_SECURITY, translate( settings, GROUP_EMAIL_SECURITY ) ) );
                    propertyGroups.add( new ConfigPropertyGroup( 500, GROUP_EMAIL_SENDER, translate( settings, GROUP_EMAIL_SENDER ), new ConfigAction( ACTION_TEST_EMAIL, translate( settings, ACTION_TEST_EMAIL ) ) ) );
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Only the email category has conditions. They are also fetched again by action() to
        /// decide which credentials to send.
        /// </summary>
        public override void addConditionsTo( java.util.List actions, String categoryKey, bool advanced, ConfigStructureSettings settings )
        {
            switch ( categoryKey )
            {
                case CATEGORY_EMAIL:
                    var b = new ConditionGenerator();

                    // Authentication ids "2" and "3" are the two POP3 choices in the select list
                    // built in addPropertiesTo, so POP3 host and port show only for them.
                    ConfigCondition authCon = b.createCondition().or( b.createCondition().property( ConfigKey.MAIL_AUTHENTICATION ).equals().value( "2" ), b.createCondition().property( ConfigKey.MAIL_AUTHENTICATION ).equals().value( "3" ) );
                    actions.add( b.visibleActionFor( authCon, ConfigKey.MAIL_POP3HOST ) );
                    actions.add( b.visibleActionFor( authCon, ConfigKey.MAIL_POP3PORT ) );

                    // User and password are shown for every authentication choice except "0".
                    ConfigCondition fromCon = b.createCondition().not( b.createCondition().property( ConfigKey.MAIL_AUTHENTICATION ).equals().value( "0" ) );
                    actions.add( b.visibleActionFor( fromCon, ConfigKey.MAIL_USER ) );
                    actions.add( b.visibleActionFor( fromCon, ConfigKey.MAIL_PASSWORD ) );

                    // Choosing SSL while the port is 25 sets it to 465, and choosing NONE or
                    // STARTTLS while it is 465 sets it back to 25. Any other port is left as
                    // typed.
                    actions.add( b.setValueActionFor( b.createCondition().and( b.createCondition().property( ConfigKey.MAIL_ENCRYPTION).equals().value( MailEncryption.SSL.name()), b.createCondition().property(ConfigKey.MAIL_SMTPPORT).equals().value("25")), ConfigKey.MAIL_SMTPPORT, "465"));
                    actions.add( b.setValueActionFor( b.createCondition().and( b.createCondition().or(b.createCondition().property( ConfigKey.MAIL_ENCRYPTION).equals().value( MailEncryption.NONE.name()), b.createCondition().property( ConfigKey.MAIL_ENCRYPTION).equals().value( MailEncryption.STARTTLS.name() )),b.createCondition().property(ConfigKey.MAIL_SMTPPORT).equals().value("465")), ConfigKey.MAIL_SMTPPORT, "25" ) );
                    return;
            }
        }

        public override void addPropertiesTo( java.util.Set configProperties, String propertyGroupKey, bool advanced, ConfigStructureSettings settings )
        {
            switch ( propertyGroupKey )
            {
                case GROUP_PLUGINS:
                    {
                        // The whole plugin selection is one tree-valued property stored under
                        // PLUGINS_ACTIVATED.
                        TreeConfigPropertyNode pluginSelection = createPluginSelectionNodeTree( settings );
                        addTreeTo( configProperties, ConfigKey.PLUGINS_ACTIVATED, ConfigKey.PLUGINS_ACTIVATED.getKey(), settings, pluginSelection );
                        break;
                    }
                case GROUP_EMAIL_SETTINGS:
                    addTo( configProperties, ConfigKey.MAIL_SMTPHOST, settings );
                    // "25" is the default shown for the SMTP port, matching the fallback action()
                    // uses for an empty port.
                    addTo( configProperties, ConfigKey.MAIL_SMTPPORT, settings, "25" );
                    addTo( configProperties, ConfigKey.MAIL_SENDER, settings );
                    break;
                case GROUP_EMAIL_SECURITY:
                    // Create localized key for select list
                    java.util.ArrayList key = new java.util.ArrayList();
                    String msgPrefix = ConfigKey.MAIL_ENCRYPTION.getKey() + '.';
                    // The stored values are enum names, which action() turns back with
                    // MailEncryption.valueOf.
                    key.add( new LocalizedKey( MailEncryption.NONE.name(), translate( settings, msgPrefix + "none" ) ) );
                    key.add( new LocalizedKey( MailEncryption.STARTTLS.name(), translate( settings, msgPrefix + "starttls" ) ) );
                    key.add( new LocalizedKey( MailEncryption.SSL.name(), translate( settings, msgPrefix + "ssl" ) ) );
                    addSelectTo( configProperties, ConfigKey.MAIL_ENCRYPTION, settings, key );

                    java.util.ArrayList keyAuthentication = new java.util.ArrayList();
                    // Authentication is stored as "0" to "3"; action() parses it with
                    // Integer.parseInt and MailAuthenticationMethod.fromID. The "none" label
                    // reuses the encryption message key.
                    keyAuthentication.add( new LocalizedKey( "0", translate( settings, msgPrefix + "none" )));
                    keyAuthentication.add( new LocalizedKey("1","SMTP"));
                    keyAuthentication.add( new LocalizedKey("2","POP3"));
                    keyAuthentication.add( new LocalizedKey("3","POP3 & SMTP"));
                    addSelectTo( configProperties, ConfigKey.MAIL_AUTHENTICATION, settings, keyAuthentication);

                    addTo( configProperties, ConfigKey.MAIL_POP3HOST, settings );
                    addTo( configProperties, ConfigKey.MAIL_POP3PORT, settings);
                    addTo( configProperties, ConfigKey.MAIL_USER, settings );
                    // The stored password is encrypted by save, so it is decrypted here before
                    // being shown in a "Password" field.
                    addTo( configProperties, ConfigKey.MAIL_PASSWORD.getKey(), "Password", Encryption.decrypt( settings.getValue( ConfigKey.MAIL_PASSWORD ) ), settings );
                    break;
                case GROUP_EMAIL_SENDER:
                    // The test recipient is an edit-only field with an empty start value; save has
                    // no case for it, so it is never stored by this provider.
                    addTo( configProperties, "sendTestEmailTo", "SimpleText", "", settings, translate( settings, "sendTestEmailTo.placeholder" ) );
                    break;
            }
        }


        public override void validate( String categoryKey, java.util.ArrayList messages, java.util.ArrayList conditions, ConfigStructureSettings settings )
        {
            // A null category means validate everything, so both blocks run.
            if ( categoryKey == null || CATEGORY_PLUGINS.Equals( categoryKey ) )
            {
                String selectionString = settings.getValue( ConfigKey.PLUGINS_ACTIVATED );
                String originalSelectionString = settings.getOriginalValue( ConfigKey.PLUGINS_ACTIVATED );
                // Work is done only when the edited string differs from the stored one, so an
                // unchanged value yields no warnings and no restart notice.
                if ( !selectionString.Equals( originalSelectionString ) )
                {
                    // Dependency notes go straight into messages; an exception from parsing the
                    // edited value is not caught here.
                    java.util.Map selection = createPluginModel( selectionString, messages, settings );
                    bool needRestart;
                    try
                    {
                        // The stored map is parsed, then the tree built from it is overlaid so
                        // that visible plugins missing from the stored map get their default
                        // values. Hidden and core entries keep their stored values, and the result
                        // is compared entry by entry with the new selection.
                        var originalSelection = (java.util.Map)new Json().fromJson( originalSelectionString, ikvm.@internal.ClassLiteral<java.util.Map>.Value );
                        setState( createPluginSelectionNodeTree( settings ), originalSelection );
                        needRestart = !selection.Equals( originalSelection );
                    }
                    catch ( Exception )
                    {
                        // Any failure while building the comparison is treated as a change that
                        // needs a restart.
                        needRestart = true;
                    }
                    if ( needRestart )
                    {
                        ConfigValidator validator = new ConfigValidator( messages, settings );
                        validator.checkNeedRestart( ConfigKey.PLUGINS_ACTIVATED );
                    }
                }
            }
            if ( categoryKey == null || CATEGORY_EMAIL.Equals( categoryKey ) )
            {
                // Only the sender address is checked for the email category.
                ConfigValidator validator = new ConfigValidator( messages, settings );
                validator.validateEmails( ConfigKey.MAIL_SENDER );
            }
        }

        public override void action( String actionKey, java.util.ArrayList messages, ConfigStructureSettings settings )
        {
            switch ( actionKey )
            {
                case ACTION_TEST_EMAIL:
                    // test values of test email
                    String to = settings.getChangedValue( "sendTestEmailTo" );
                    if ( to == null || java.lang.String.instancehelper_length( to ) == 0 )
                    {
                        to = settings.getValue( ConfigKey.MAIL_SENDER );
                    }
                    new ConfigValidator( messages, settings ).validateEmail( to, "sendTestEmailTo" );
                    new ConfigValidator( messages, settings ).validateEmails( ConfigKey.MAIL_SENDER );

                    // This checks the whole list, so a message from either validation, or one
                    // passed in by the caller, stops the test before any server is contacted.
                    if ( !messages.isEmpty() )
                    {
                        return;
                    }

                    // The email conditions are passed to isValidatable below, so credentials and
                    // POP3 settings are only used when the current authentication choice would
                    // show those fields.
                    java.util.List cond = getConditions( CATEGORY_EMAIL, settings );

                    ApplicationDescription ad = (ApplicationDescription)ServerPluginManager.getInstance().getSingleInstance( ikvm.@internal.ClassLiteral<ApplicationDescription>.Value );
                    // Subject and body are translated with the application name taken from the
                    // ApplicationDescription singleton.
                    MailServerProbe mc = new MailServerProbe( translate( settings, "action.testemail.subject", ad.getApplicationName() ), translate( settings, "action.testemail.message", ad.getApplicationName() ) );
                    String port = settings.getValue( ConfigKey.MAIL_SMTPPORT );
                    if ( port == null || java.lang.String.instancehelper_isEmpty( port ) )
                    {
                        port = "25";
                    }
                    // Integer.parseInt throws on a
                    // non-numeric port or authentication id.
                    mc.setSmtpHost( settings.getValue( ConfigKey.MAIL_SMTPHOST ) ).setSmtpPort( java.lang.Integer.parseInt( port ) ).setSender( settings.getValue( ConfigKey.MAIL_SENDER ) ).setAuthenticationMethod( MailAuthenticationMethod.fromID( java.lang.Integer.parseInt( settings.getValue( ConfigKey.MAIL_AUTHENTICATION ) ) ) ).setEncryption( MailEncryption.valueOf( settings.getValue( ConfigKey.MAIL_ENCRYPTION ) ) );
                    if ( settings.isValidatable( ConfigKey.MAIL_USER, cond ) )
                    {
                        mc.setUser( settings.getValue( ConfigKey.MAIL_USER ) );
                        String originalValue = settings.getOriginalValue( ConfigKey.MAIL_PASSWORD );
                        String val = settings.getValue( ConfigKey.MAIL_PASSWORD );
                        // workaround: new encrypted password can have fixed length as before it will always return modified value
                        // but value will never be equal to the values as it was encrypted
                        if ( originalValue.Equals( val ) )
                        {
                            // When the password was not edited, the value is still the stored
                            // ciphertext and must be decrypted; an edited value is used as typed.
                            val = Encryption.decrypt( originalValue );
                        }
                        mc.setPassword( val );
                    }
                    if ( settings.isValidatable( ConfigKey.MAIL_POP3HOST, cond ) )
                    {
                        mc.setPop3Host( settings.getValue( ConfigKey.MAIL_POP3HOST ) );
                        mc.setPop3Port( java.lang.Integer.parseInt( settings.getValue( ConfigKey.MAIL_POP3PORT ) ) );
                    }
                    mc.setEmailRecipient( to );
                    // The probe's status is mapped to exactly one message below.
                    MailServerProbeResult result = mc.probe();

                    MailServerProbeResult.Status status = result.getStatus();
                    if ( status == MailServerProbeResult.Status.OK )
                    {
                        messages.add( new ConfigValidationMsg( ConfigValidationMsg.Type.Valid, translate( settings, "mail.validateMailOK" ), (String)null ) );
                    }
                    else if ( status == MailServerProbeResult.Status.INVALID_SENDER )
                    {
                        messages.add( new ConfigValidationMsg( ConfigValidationMsg.Type.Invalid, translate( settings, "mail.validateMailInvalidSender" ), (String)null ) );
                    }
                    else if ( status == MailServerProbeResult.Status.STARTTLS_REQUIRED )
                    {
                        messages.add( new ConfigValidationMsg( ConfigValidationMsg.Type.Invalid, translate( settings, "mail.startTlsRequired" ), (String)null ) );
                    }
                    else if ( status == MailServerProbeResult.Status.LOGIN_FAILURE_SMTP || status == MailServerProbeResult.Status.LOGIN_FAILURE_POP3 )
                    {
                        // A login failure picks a different message key when the user name
                        // contains "@", and both keys include the probe's message.
                        if ( settings.getValue( ConfigKey.MAIL_USER ).Contains( "@" ) )
                        {
                            messages.add( new ConfigValidationMsg( ConfigValidationMsg.Type.Invalid, translate( settings, "mail.validateMailFailureTryNoAt", result.getMessage() ), (String)null ) );
                        }
                        else
                        {
                            messages.add( new ConfigValidationMsg( ConfigValidationMsg.Type.Invalid, translate( settings, "mail.validateMailFailure", result.getMessage() ), (String)null ) );
                        }
                    }
                    else
                    {
                        // Any other status falls back to the generic failure text with the probe's
                        // message.
                        messages.add( new ConfigValidationMsg( ConfigValidationMsg.Type.Invalid, translate( settings, "mail.validateMailFailure", result.getMessage() ), (String)null ) );
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the plugin selection and the mail password are stored here; any other key returns
        /// NONE without storing anything.
        /// </summary>
        public override ConfigStructure.SaveState save( String key, String value, ConfigStructureSettings settings )
        {
            switch ( key )
            {
                case "plugins.activated":
                    // The submitted tree is resolved into the final map with no message list, so
                    // the stored JSON includes forced and auto-enabled plugins.
                    var map = createPluginModel( value, null, settings );
                    settings.save( ConfigKey.PLUGINS_ACTIVATED, new Json().toJson( map ) );
                    return ConfigStructure.SaveState.SAVE;
                case "mail.password":
                    // The password is encrypted before storing, which is why addPropertiesTo and
                    // action() decrypt it.
                    settings.save( key, Encryption.encrypt( value ) );
                    return ConfigStructure.SaveState.SAVE;
                default:
                    return ConfigStructure.SaveState.NONE;
            }
        }
    }
}
