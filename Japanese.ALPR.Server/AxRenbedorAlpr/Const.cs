/*
 * Integer codes shared with the engine: call results (0 means success), plate size, plate color
 * and score mode. The wrapper checks only NALPR_SUCCESS.
 */
namespace Japanese.ALPR.Server.AxRenbedorAlpr
{
    public class Const
    {
        public const int NALPR_SUCCESS = 0;
        public const int NALPR_ERROR_INITIALIZE = 1;
        public const int NALPR_ERROR_LOADIMAGE = 2;
        public const int NALPR_ERROR_FUNCTION = 3;

        public const int NPLATE_SIZE_ERROR = 0;
        public const int NPLATE_SIZE_MEDIUM = 1;
        public const int NPLATE_SIZE_BIG = 2;

        public const int NPLATE_COLOR_ERROR = 0;
        public const int NPLATE_COLOR_PRIVATE = 1;
        public const int NPLATE_COLOR_BUSINESS = 2;

        public const int NENGINE_SCORE_SECTION = 0;
        public const int NENGINE_SCORE_TOTAL = 1;

    }
}
