using System;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
    /// <summary>
    /// Serves as the base class for objects that provide semantic parsing for a document/language.
    /// </summary>
    public abstract class SemanticParser {

        /// <summary>
        /// Creates a new instance of the <see cref="SemanticParser"/> class.
        /// </summary>
        public SemanticParser() {
        }

        /// <summary>
        /// Gets the type of automatic outlining support provided by this semantic parser.
        /// </summary>
        /// <returns>A <see cref="AutomaticOutliningSupportType"/> value.</returns>
        /// <remarks>
        /// If the document's <see cref="Outlining"/> object's <see cref="Outlining.Mode"/> property is set to
        /// <see cref="OutliningMode.Automatic"/> so that outlining is performed automatically, and the
        /// semantic parser supports automatic outlining, an automatic outlining mode is used that determines whether
        /// the document is allowed to contain multiple languages at the same time.
        /// </remarks>
        public abstract AutomaticOutliningSupportType AutomaticOutliningSupportType { get; }
        
        /// <summary>
        /// Adjusts the outlining if the document's mode is automatic.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="modification"></param>
        /// <returns></returns>
        internal Range GetAutomaticOutliningRange(Document document, DocumentModification modification) {
            // Make sure the mode is automatic and that the semantic parser
            //   supports the document's languages
            if (document.Outlining.Mode == OutliningMode.Automatic) {
                switch (this.AutomaticOutliningSupportType) {
                    case AutomaticOutliningSupportType.SingleLanguageOnly:
                        if (document.Language.ChildLanguages.Count > 0) return Range.Empty;
                        break;

                    case AutomaticOutliningSupportType.MultipleLanguagesOnly:
                        if (document.Language.ChildLanguages.Count == 0) return Range.Empty;
                        break;
                }
            }
            else {
                return Range.Empty;	// Parse manually
            }

            // Perform the outlining
            return this.PerformAutomaticOutlining(document, modification);
        }
        
        /// <summary>
        /// Performs the pre-parse on the specified document / modification.
        /// </summary>
        /// <param name="document">Document that is being modified.</param>
        /// <param name="modification">The modification that occurred to the document.</param>
        internal void PreParseWithOutlining(Document document, DocumentModification modification) {
            this.UpdateOutliningNodes(modification, document.Outlining);
            this.PreParse(document, modification);
        }
        
        /// <summary>
        /// Performs the post-parse on the specified document / modification.
        /// </summary>
        /// <param name="document">Document that is being modified.</param>
        /// <param name="modification">The modification that occurred to the document.</param>
        internal void PostParseInternal(Document document, DocumentModification modification) {
            this.PostParse(document, modification);
        }

        /// <summary>
        /// Sets the collapsed text of an outlining node. 
        /// </summary>
        /// <param name="node">An <see cref="OutliningNode"/> that was collapsed and requires collapsed text.</param>
        internal void UpdateOutliningNodeText(OutliningNode node) {
            this.SetOutliningNodeCollapsedText(node);
        }

        /// <summary>
        /// Handles a <see cref="Trigger"/> that was activated by the <see cref="SyntaxEditor"/>.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that the trigger was attached to.</param>
        /// <param name="trigger">The <see cref="Trigger"/> that was activated.</param>
        internal void TriggerActivatedInternal(SyntaxEditor syntaxEditor, Trigger trigger) {
            this.TriggerActivated(syntaxEditor, trigger);
        }

        /// <summary>
        /// Updates the outlining nodes for the modified text.
        /// </summary>
        /// <param name="modification">A <see cref="DocumentModification"/>.</param>
        /// <param name="outlining">An <see cref="Outlining"/>.</param>
        private void UpdateOutliningNodes(DocumentModification modification, Outlining outlining) {
            if (modification.HasFlag(DocumentModificationFlags.TextReplacement)) {
                OutliningNode.ClearChildrenOf(outlining.RootNode);
            }
            else {
                if (modification.HasFlag(DocumentModificationFlags.Delete)) {
                    outlining.RootNode.ApplyRemoval(modification.StartOffset, modification.DeletedText.Length);
                }

                if (modification.HasFlag(DocumentModificationFlags.Insert)) {
                    outlining.RootNode.ApplyInsertion(modification.StartOffset, modification.InsertedText.Length);
                }
            }
        }

        /// <summary>
        /// Adjusts the outlining if the document's mode is automatic.
        /// </summary>
        /// <param name="document">A <see cref="Document"/>.</param>
        /// <param name="modification">A <see cref="DocumentModification"/>.</param>
        public virtual Range PerformAutomaticOutlining(Document document, DocumentModification modification) {
            return Range.Empty;
        }
        
        /// <summary>
        /// Pre-parse analysis on the specified document and modification.
        /// </summary>
        /// <param name="document">Document that is being modified.</param>
        /// <param name="modification">The modification that occurred to the document.</param>
        public virtual void PreParse(Document document, DocumentModification modification) {
        }

        /// <summary>
        /// Post-parse analysis on the specified document and modification.
        /// </summary>
        /// <param name="document">Document that is being modified.</param>
        /// <param name="modification">The modification that occurred to the document.</param>
        public virtual void PostParse(Document document, DocumentModification modification) {
        }

        /// <summary>
        /// Sets the collapsed text of an outlining node. 
        /// </summary>
        /// <param name="node">An <see cref="OutliningNode"/> that was collapsed and requires collapsed text.</param>
        public virtual void SetOutliningNodeCollapsedText(OutliningNode node) {
        }

        /// <summary>
        /// Handles a <see cref="Trigger"/> that was activated by the <see cref="SyntaxEditor"/>.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that the trigger was attached to.</param>
        /// <param name="trigger"></param>
        public virtual void TriggerActivated(SyntaxEditor syntaxEditor, Trigger trigger) {
        }

    }

}
