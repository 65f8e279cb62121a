/*
 * Defines the contract for a template editor dialog that only shows data, plus the observer
 * interface through which the dialog reports what the user does. A controller registers itself
 * with SetObserver and then fills the dialog through the Set methods: template types, entries,
 * fields, font, page size, margins and the active-on date. The dialog reports edits and button
 * presses back through ITemplateEditorDialogObserver. The prompt and file-selection methods return
 * the user's answer directly to the caller.
 */
using System;
using System.Collections.Generic;
using EvneZo.UI;

namespace EvneZo.Templates
{
	internal interface ITemplateEditorDialog
	{
		void SetObserver(ITemplateEditorDialogObserver observer);

		void SetTemplateTypes(IEnumerable<TemplateType> templates);

		void SetTemplateEntries(IEnumerable<TemplateEntry> entries);
		void AddAndSelectTemplateEntry(TemplateEntry entry);

		 /// <summary>
		 /// SetFields and AppendField supply the field rows, and the methods that take an int index
		 /// refer to a row by its position.
		 /// </summary>
		 void SetFields(IEnumerable<Field> items);
		 void AppendField(Field field);
		 void FocusField(int index);

		/// <summary>
		/// These sensitivity setters turn whole groups of controls on or off for input.
		/// </summary>
		void SetTemplateEntriesSensitivity(bool sensitive);
		void SetImportActionSensitivity(bool sensitive);
		void SetActiveOnSensitivity(bool sensitive);
		void SetTemplateSensitivity(bool sensitive);
		void SetMarkInactiveSensitivity(bool sensitive);
		
		void SetActiveOn(DateTime? active_on);

		void SetFont(string font, float emSize);
		void SetPageSize(float pageWidth, float pageHeight);
		void SetMarginSize(float topMargin, float leftMargin, float bottomMargin, float rightMargin);

		void SetFieldEnabled(int index, bool enabled);
		void SetFieldLabel(int index, string label, string fieldId);
		void SetFieldLine(int index, int line);
		void SetFieldColumn(int index, int column);

		void Run();
		void Close();

		void ShowActiveOnRequiredErrorMessage();
		/// <summary>
		/// Returns the user's yes or no on marking the given entry inactive.
		/// </summary>
		bool VerifyMarkInactive(TemplateEntry entry);
		string PromptForFreeTextFieldLabel();
		/// <summary>
		/// The callback takes a candidate name and returns its ValidationResult.
		/// </summary>
		string PromptForImportedTemplateName(string suggestedName, Func<string, Validation.ValidationResult> validationCb);
		string SelectExportFile();
		string SelectImportFile();
	}

	public interface ITemplateEditorDialogObserver
	{
		void PreviewActivated();
		void OkActivated();
		void CancelActivated();
		void ImportActivated();
		void ExportActivated();
		void MarkInactiveActivated();
		void AddFreeTextActivated();

		void TemplateTypeUnselected();
		void TemplateTypeSelected(TemplateType template);

		void TemplateEntryUnselected();
		void TemplateEntrySelected(TemplateEntry entry);

		void ActiveOnChanged(DateTime? active_on);

		void FontChanged(string font, float emSize);
		void PageWidthChanged(float newWidth);
		void PageHeightChanged(float newHeight);
		void TopMarginChanged(float newVal);
		void BottomMarginChanged(float newVal);
		void LeftMarginChanged(float newVal);
		void RightMarginChanged(float newVal);

		/// <summary>
		/// Field callbacks pass both the row index used by the setters and the field's id string.
		/// </summary>
		void FieldEnabled(int index, string fieldId);
		void FieldDisabled(int index, string fieldId);
		void FieldLabelChanged(int index, string label, string fieldId);
		void FieldLineChanged(int index, int line, string fieldId);
		void FieldColumnChanged(int index, int column, string fieldId);
	}
}
