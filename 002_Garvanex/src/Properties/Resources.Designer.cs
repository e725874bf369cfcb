using System.CodeDom.Compiler;

namespace Garvanex.Properties
{
	/// <summary>
	///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
	/// </summary>
	// Этот класс был автоматически создан генератором StronglyTypedResourceBuilder
	// класс с помощью такого средства, как ResGen или Visual Studio.
	// Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
	// с параметром /str или перестройте свой проект VS.
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		/// <summary>
		///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Garvanex.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Перезаписывает свойство CurrentUICulture текущего потока для всех
		///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Пароль.
		/// </summary>
		public static string ArchiveBackupApplication_PassCaption
		{
			get
			{
				return ResourceManager.GetString("ArchiveBackupApplication_PassCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на {0}.
		/// </summary>
		public static string ArchiveBackupApplication_PassDesc
		{
			get
			{
				return ResourceManager.GetString("ArchiveBackupApplication_PassDesc", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Создания резервной копии.
		/// </summary>
		public static string ArchiveBackupApplication_PassHeading
		{
			get
			{
				return ResourceManager.GetString("ArchiveBackupApplication_PassHeading", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Не меньше {0} и не больше {1} символов.
		/// </summary>
		public static string ArchiveBackupApplication_Password_hint_format
		{
			get
			{
				return ResourceManager.GetString("ArchiveBackupApplication_Password_hint_format", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Предупреждение.
		/// </summary>
		public static string ArchiveBackupApplication_ValidateBackupPassword_Error_Caption
		{
			get
			{
				return ResourceManager.GetString("ArchiveBackupApplication_ValidateBackupPassword_Error_Caption", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Неверный пароль для резервной копии.
		/// </summary>
		public static string ArchiveBackupApplication_ValidateBackupPassword_WrongPassHeader
		{
			get
			{
				return ResourceManager.GetString("ArchiveBackupApplication_ValidateBackupPassword_WrongPassHeader", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Неверный пароль для резервной копии.
		///Восстановление резервной копии невозможно.
		///Отмените операцию.
		///
		///Дополнительная информация:
		///{0}.
		/// </summary>
		public static string ArchiveBackupApplication_ValidateBackupPassword_WrongPassText
		{
			get
			{
				return ResourceManager.GetString("ArchiveBackupApplication_ValidateBackupPassword_WrongPassText", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Скрыть информацию об ошибке.
		/// </summary>
		public static string GarvanexMessageBoxView2_NonVisible_Text
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxView2_NonVisible_Text", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Подробности.
		/// </summary>
		public static string GarvanexMessageBoxView2_Visible_Text
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxView2_Visible_Text", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Прервать.
		/// </summary>
		public static string GarvanexMessageBoxViewModel_DialogResultDisplayName_Abort
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxViewModel_DialogResultDisplayName_Abort", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Отмена.
		/// </summary>
		public static string GarvanexMessageBoxViewModel_DialogResultDisplayName_Cancel
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxViewModel_DialogResultDisplayName_Cancel", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Игнорировать.
		/// </summary>
		public static string GarvanexMessageBoxViewModel_DialogResultDisplayName_Ignore
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxViewModel_DialogResultDisplayName_Ignore", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Нет.
		/// </summary>
		public static string GarvanexMessageBoxViewModel_DialogResultDisplayName_No
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxViewModel_DialogResultDisplayName_No", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на ОК.
		/// </summary>
		public static string GarvanexMessageBoxViewModel_DialogResultDisplayName_OK
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxViewModel_DialogResultDisplayName_OK", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Повторить.
		/// </summary>
		public static string GarvanexMessageBoxViewModel_DialogResultDisplayName_Retry
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxViewModel_DialogResultDisplayName_Retry", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Да.
		/// </summary>
		public static string GarvanexMessageBoxViewModel_DialogResultDisplayName_Yes
		{
			get
			{
				return ResourceManager.GetString("GarvanexMessageBoxViewModel_DialogResultDisplayName_Yes", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Профили администрирования.
		/// </summary>
		public static string GarvanexObjectView_GetDefaultViewInfo_AdministrationProfile
		{
			get
			{
				return ResourceManager.GetString("GarvanexObjectView_GetDefaultViewInfo_AdministrationProfile", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Все файлы.
		/// </summary>
		public static string DataSourceProfileConfigurationViewModel_ExecuteLoadFromFileCommand_Filter_All_Files
		{
			get
			{
				return ResourceManager.GetString("DataSourceProfileConfigurationViewModel_ExecuteLoadFromFileCommand_Filter_All_Files", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Выберите файл.
		/// </summary>
		public static string DataSourceProfileConfigurationViewModel_ExecuteLoadFromFileCommand_Select_file
		{
			get
			{
				return ResourceManager.GetString("DataSourceProfileConfigurationViewModel_ExecuteLoadFromFileCommand_Select_file", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на REGEXP шаблон конца транзакции не может быть равным REGEXP шаблону начала.
		/// </summary>
		public static string DataSourceProfileConfigurationViewModel_Validate_TransactionEnd_Equals_TransactionStart
		{
			get
			{
				return ResourceManager.GetString("DataSourceProfileConfigurationViewModel_Validate_TransactionEnd_Equals_TransactionStart", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на REGEXP шаблоном конца транзакции не может быть собственной частью шаблона начала.
		/// </summary>
		public static string DataSourceProfileConfigurationViewModel_Validate_TransactionEnd_Is_Part_Of_TransactionStart
		{
			get
			{
				return ResourceManager.GetString("DataSourceProfileConfigurationViewModel_Validate_TransactionEnd_Is_Part_Of_TransactionStart", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на REGEXP шаблон начала транзакции не может содержать REGEXP шаблон конца транзакции.
		/// </summary>
		public static string DataSourceProfileConfigurationViewModel_Validate_TransactionStart_Contains_TransactionEnd
		{
			get
			{
				return ResourceManager.GetString("DataSourceProfileConfigurationViewModel_Validate_TransactionStart_Contains_TransactionEnd", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Ошибка в REGEXP.
		/// </summary>
		public static string DataSourceProfileConfigurationViewModel_ValidateRegexp_ErrorInRegexp
		{
			get
			{
				return ResourceManager.GetString("DataSourceProfileConfigurationViewModel_ValidateRegexp_ErrorInRegexp", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Слишком много устройств в конфигурации. Продолжить?.
		/// </summary>
		public static string DevicesTableViewModel_ExecuteCreateDeviceCommand_TooManyDevices
		{
			get
			{
				return ResourceManager.GetString("DevicesTableViewModel_ExecuteCreateDeviceCommand_TooManyDevices", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Ошибка.
		/// </summary>
		public static string DialogUtils_Error
		{
			get
			{
				return ResourceManager.GetString("DialogUtils_Error", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на В процессе магистрального обновления произошла ошибка&quot;..
		/// </summary>
		public static string DialogUtils_Exception_Info_Text1
		{
			get
			{
				return ResourceManager.GetString("DialogUtils_Exception_Info_Text1", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Информация внутреннего состояния: .
		/// </summary>
		public static string DialogUtils_Exception_Info_Text2
		{
			get
			{
				return ResourceManager.GetString("DialogUtils_Exception_Info_Text2", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Вопрос.
		/// </summary>
		public static string DialogUtils_Question
		{
			get
			{
				return ResourceManager.GetString("DialogUtils_Question", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Применение изменений.
		/// </summary>
		public static string DialogUtils_ShowApplyChanges_Caption
		{
			get
			{
				return ResourceManager.GetString("DialogUtils_ShowApplyChanges_Caption", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Во время сохранения изменений, в удаленном сервисе произошла ошибка.
		///
		///Описание ошибки: {0}.
		/// </summary>
		public static string DialogUtils_ShowApplyChanges_Info
		{
			get
			{
				return ResourceManager.GetString("DialogUtils_ShowApplyChanges_Info", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на {0}.
		///
		///Сохранить изменения или отказаться от сделанных изменений и вернуть значение, полученное от сервера?.
		/// </summary>
		public static string DialogUtils_ShowApplyChanges_Qestion
		{
			get
			{
				return ResourceManager.GetString("DialogUtils_ShowApplyChanges_Qestion", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Предупреждение.
		/// </summary>
		public static string DialogUtils_Warning
		{
			get
			{
				return ResourceManager.GetString("DialogUtils_Warning", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Выберите каталог из списка доступных.
		/// </summary>
		public static string DirectoryEditorViewModel_ExecuteSelectDirectoryCommand_Available_directories
		{
			get
			{
				return ResourceManager.GetString("DirectoryEditorViewModel_ExecuteSelectDirectoryCommand_Available_directories", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на  ~ Не меньше {0} и не больше {1} символов.
		/// </summary>
		public static string EnterPasswordDialogViewModel_Password_hint_format
		{
			get
			{
				return ResourceManager.GetString("EnterPasswordDialogViewModel_Password_hint_format", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Добавить в &quot;&lt;тег&gt;&quot;.
		/// </summary>
		public static string FieldMenu_Caption
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_Caption", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Дополнительная информация.
		/// </summary>
		public static string FieldMenu_FieldMap_ADDITION_INFORMATION
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_ADDITION_INFORMATION", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Дата.
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_DATE
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_DATE", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Код(типа).
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_ID
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_ID", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Код(Подсистемы).
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_SOURCE_ID
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_SOURCE_ID", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Имя(Подсистемы).
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_SOURCE_TITLE
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_SOURCE_TITLE", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Время.
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_TIME
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_TIME", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Время (timestamp).
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_TIMESTAMP
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_TIMESTAMP", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Имя(типа).
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_TITLE
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_TITLE", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Дата(в учетной системе).
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_UDATE
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_UDATE", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Время(в учетной системе).
		/// </summary>
		public static string FieldMenu_FieldMap_EVENT_UTIME
		{
			get
			{
				return ResourceManager.GetString("FieldMenu_FieldMap_EVENT_UTIME", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на {0} не может быть пустым или состоять только из пробелов..
		/// </summary>
		public static string GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat
		{
			get
			{
				return ResourceManager.GetString("GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Недопустимое значение: {0}. Укажите IP-адрес, или имя хоста..
		/// </summary>
		public static string GenericValidation_NotValidHost_ErrorFormat
		{
			get
			{
				return ResourceManager.GetString("GenericValidation_NotValidHost_ErrorFormat", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на {2} ({1}/{0}).
		/// </summary>
		public static string GridCheckMarkColumnManager_CustomDrawGroupRow_Format
		{
			get
			{
				return ResourceManager.GetString("GridCheckMarkColumnManager_CustomDrawGroupRow_Format", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Все файлы|*.*|Файлы сертификатов|*.cer|Файлы ключей|*.key.
		/// </summary>
		public static string ImportCertificateDialogViewModel_All_files_Filter
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_All_files_Filter", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Файл сертификата не выбран.
		/// </summary>
		public static string ImportCertificateDialogViewModel_Certificate_file_is_not_selected
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_Certificate_file_is_not_selected", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Ошибка записи секретного ключа электронной подписи, так как валидация сертификата завершилась неудачно..
		/// </summary>
		public static string ImportCertificateDialogViewModel_Certificate_validation_failed
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_Certificate_validation_failed", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Выбран неправильный ключевой файл или в настройках задан неверный пароль.
		/// </summary>
		public static string ImportCertificateDialogViewModel_Invalid_password_or_private_key_file
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_Invalid_password_or_private_key_file", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Файл секретного ключа не указан.
		/// </summary>
		public static string ImportCertificateDialogViewModel_Key_file_is_not_selected
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_Key_file_is_not_selected", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Файл секретного ключа защищен паролем, но пароль для контейнера ключа не задан. Заполните поле Пароль..
		/// </summary>
		public static string ImportCertificateDialogViewModel_Key_file_requires_a_password
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_Key_file_requires_a_password", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Файл не выбран.
		/// </summary>
		public static string ImportCertificateDialogViewModel_No_file_selected
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_No_file_selected", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Ошибка записи секретного ключа электронной подписи, так как валидация секретного ключа завершилась неудачно:
		///{0}.
		/// </summary>
		public static string ImportCertificateDialogViewModel_Private_key_validation_failed
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_Private_key_validation_failed", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Выберите файл сертификата.
		/// </summary>
		public static string ImportCertificateDialogViewModel_Select_certificate_file
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_Select_certificate_file", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Выберите файл с секретным ключом.
		/// </summary>
		public static string ImportCertificateDialogViewModel_Select_private_key_file
		{
			get
			{
				return ResourceManager.GetString("ImportCertificateDialogViewModel_Select_private_key_file", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Авторизация в Tracker Compressor.
		/// </summary>
		public static string LoginViewModel_Caption
		{
			get
			{
				return ResourceManager.GetString("LoginViewModel_Caption", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Смена пароля.
		/// </summary>
		public static string PasswordDialogViewModel_Change_password
		{
			get
			{
				return ResourceManager.GetString("PasswordDialogViewModel_Change_password", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Введите пароль.
		/// </summary>
		public static string PasswordDialogViewModel_Enter_password
		{
			get
			{
				return ResourceManager.GetString("PasswordDialogViewModel_Enter_password", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Задаваемые пароли не совпадают..
		/// </summary>
		public static string PasswordDialogViewModel_Passwords_do_not_match
		{
			get
			{
				return ResourceManager.GetString("PasswordDialogViewModel_Passwords_do_not_match", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Задать пароль.
		/// </summary>
		public static string PasswordDialogViewModel_Set_password
		{
			get
			{
				return ResourceManager.GetString("PasswordDialogViewModel_Set_password", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на {0}*.
		/// </summary>
		public static string Strings_ChangedCaptionFormat
		{
			get
			{
				return ResourceManager.GetString("Strings_ChangedCaptionFormat", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на FALSE.
		/// </summary>
		public static string StringToBool_false
		{
			get
			{
				return ResourceManager.GetString("StringToBool_false", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на N.
		/// </summary>
		public static string StringToBool_n
		{
			get
			{
				return ResourceManager.GetString("StringToBool_n", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на NO.
		/// </summary>
		public static string StringToBool_no
		{
			get
			{
				return ResourceManager.GetString("StringToBool_no", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на TRUE.
		/// </summary>
		public static string StringToBool_true
		{
			get
			{
				return ResourceManager.GetString("StringToBool_true", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Y.
		/// </summary>
		public static string StringToBool_y
		{
			get
			{
				return ResourceManager.GetString("StringToBool_y", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на YES.
		/// </summary>
		public static string StringToBool_yes
		{
			get
			{
				return ResourceManager.GetString("StringToBool_yes", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Пароль не может быть пустым.
		/// </summary>
		public static string TrackSelectionViewModel_Password_cannot_be_empty
		{
			get
			{
				return ResourceManager.GetString("TrackSelectionViewModel_Password_cannot_be_empty", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Задать пароль.
		/// </summary>
		public static string TrackSelectionViewModel_Set_password
		{
			get
			{
				return ResourceManager.GetString("TrackSelectionViewModel_Set_password", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Установить пароль для резервной копии.
		///Запись в backup сохранится с расширением .secured.
		///Без ввода пароля доступ к файлу будет невозможен.
		///Для получения доступа будет запрошен пароль.
		///Если пароль неверен, доступ к файлу будет закрыт..
		/// </summary>
		public static string TrackSelectionViewModel_Set_Password_description
		{
			get
			{
				return ResourceManager.GetString("TrackSelectionViewModel_Set_Password_description", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Установка {0}....
		/// </summary>
		public static string UpdateProgress_Installing_Format
		{
			get
			{
				return ResourceManager.GetString("UpdateProgress_Installing_Format", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Удаление {0}....
		/// </summary>
		public static string UpdateProgress_Uninstalling_Format
		{
			get
			{
				return ResourceManager.GetString("UpdateProgress_Uninstalling_Format", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Ошибка согласования данных.
		/// </summary>
		public static string ValidationErrorUiInformer_ErrorSourceValidationError_Caption
		{
			get
			{
				return ResourceManager.GetString("ValidationErrorUiInformer_ErrorSourceValidationError_Caption", resourceCulture);
			}
		}

		/// <summary>
		///   Ищет локализованную строку, похожую на Вы задали неправильные настройки.
		///Исправьте их перед тем, как продолжить. Информация об ошибках ниже..
		/// </summary>
		public static string ValidationErrorUiInformer_ErrorSourceValidationError_Header
		{
			get
			{
				return ResourceManager.GetString("ValidationErrorUiInformer_ErrorSourceValidationError_Header", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Index.
		/// </summary>
		public static string ScreenUiProperties_Index
		{
			get
			{
				return ResourceManager.GetString("ScreenUiProperties_Index", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Custom Title.
		/// </summary>
		public static string ScreenUiProperties_Title
		{
			get
			{
				return ResourceManager.GetString("ScreenUiProperties_Title", resourceCulture);
			}
		}
	}
}
