/*
 * Repository item for a custom memo editor that registers itself in the default editor registry
 * under CustomEditName. The registration ties together the editor, this item, its view info and a
 * memo painter.
 */
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Editors.CustomMemoEdit
{
    [UserRepositoryItem( "RegisterCustomMemoEdit" )]
    public class RepositoryItemCustomMemoEdit : RepositoryItemMemoEdit
    {
        public const string CustomEditName = "CustomMemoEdit";

        /// <summary>
        /// The static constructor runs once, before the type is first used, so registration happens
        /// without an explicit call.
        /// </summary>
        static RepositoryItemCustomMemoEdit()
        {
            RegisterCustomMemoEdit();
        }
        /// <summary>
        /// Returns the same name used at registration, which links this item to its registry entry.
        /// </summary>
        public override string EditorTypeName { get { return CustomEditName; } }
        public static void RegisterCustomMemoEdit()
        {
            EditorRegistrationInfo.Default.Editors.Add( 
                new EditorClassInfo( CustomEditName, typeof( CustomMemoEdit ), 
                typeof( RepositoryItemCustomMemoEdit ), typeof( CustomMemoEditViewInfo ), new MemoEditPainter(), true, null ) );
        }

    }
}
