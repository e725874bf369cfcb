/*
 * Wizard step whose constructor records the given enum as its view kind.
 */
using System;
using Garvanex.Views.Wizards;

namespace Garvanex.ArchiveBackupWizard {
  public class ArchiveBackupWizardStep : WizardStep {
    public ArchiveBackupWizardStep(Enum kind) {
      ViewKind = kind;
    }
  }
}
