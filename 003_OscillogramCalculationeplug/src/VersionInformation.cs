/*
 ВНИМАНИЕ! ЭТОТ КЛАСС СОЗДАН ИНСТРУМЕНТОМ BUILDVERSIONINFO.
 ВСЕ ИЗМЕНЕНИЯ ВНЕСЕННЫЕ В ЭТОТ ФАЙЛ БУДУТ ПОТЕРЯНЫ!
*/

using System;

namespace OscillogramCalculation.eplug
{
    /// <summary>
    /// Класс содержит информацию о версии сборки.
    /// </summary>
    public static class VersionInformation
    {
        /// <summary>
        /// Номер ревизии в репозитории.
        /// </summary>
        public const string WCREV = "10832";

        /// <summary>
        /// Основная версия.
        /// </summary>
        public const string MajorVersion = "1.8";

        /// <summary>
        /// Дополнительная версия.
        /// </summary>
        public const string MinorVersion = "36.10832";

        /// <summary>
        /// Версия сборки.
        /// </summary>
        public const string AssemblyFileVersion = "1.8.36.10832";

        /// <summary>
        /// Версия сборки.
        /// </summary>
        public const string AssemblyVersion = "1.8.36.10832";

        /// <summary>
        /// Дата/время последнего изменения в репозитории.
        /// </summary>
        public const string WCDATE = "2020/06/30 13:35:59";

        /// <summary>
        /// Дата/время сборки.
        /// </summary>
        public const string WCBUILD = "2020/07/01 23:40:06";

        /// <summary>
        /// Тип сборки ("L" - local (черновая), "R" - release (выпускаемая), "T" - test (тестовая))
        /// </summary>
        public const string ReleaseType = "R";

        /// <summary>
        /// Имя сборки
        /// </summary>
        public const string AssemblyName = "OscillogramCalculation.eplug";

        /// <summary>
        /// Полная информация о версии.
        /// </summary>
        public static string FullVersionInfo
        {
            // Every part is a const, so the text is rebuilt on each call but never changes at run
            // time.
            get
            {
                // Placeholders are not in argument order: {3} is AssemblyVersion in parentheses
                // and {2} is ReleaseType at the end. With the current constants the result is
                // "OscillogramCalculation.eplug rev. 1.8.36.10832 (1.8.36.10832) R". Reordering
                // the arguments changes the displayed text.
                return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
            }
        }
    }
}
