/*
 * Maps the integer error codes passed to the ad error callbacks to Chinese description strings for
 * log output. Codes outside the eight known values fall back to a prefix followed by the number.
 */
using UnityEngine;

public class BaiduAdError {
	const int NETWORK_ERROR_CODE = 1000;            //客户端网络错误
	const int NO_FILL_ERROR_CODE = 1001;            //没有获取到广告数据
	const int LOAD_TOO_FREQUENTLY_ERROR_CODE = 1002;//请求接口过于频繁
	const int IMPRESSION_LIMIT_ERROR_CODE = 1003;   //展示超出限制
	const int SERVER_ERROR_CODE = 2000;             //服务器错误
	const int INTERNAL_ERROR_CODE = 2001;           //服务器网络错误
	const int TIME_OUT_CODE = 3000;                 //获取广告数据等待时间超时
	const int UNKNOW_ERROR_CODE = 3001;             //未知错误

    public static string GetErrorCode(int code)
    {
        switch (code) {
            case NETWORK_ERROR_CODE: return "客户端网络错误";
            case NO_FILL_ERROR_CODE: return "没有获取到广告数据";
            case LOAD_TOO_FREQUENTLY_ERROR_CODE: return "请求接口过于频繁";
            case IMPRESSION_LIMIT_ERROR_CODE: return "展示超出限制";
            case SERVER_ERROR_CODE: return "服务器错误";
            case INTERNAL_ERROR_CODE: return "服务器网络错误";
            case TIME_OUT_CODE: return "获取广告数据等待时间超时";
            case UNKNOW_ERROR_CODE: return "未知错误";
        }

        // Unmatched codes still show their number, so Trace output never loses the raw value; for
        // example, 4000 matches no case and returns the fallback text followed by 4000.
        return "超出错误列表 " + code;
    }
}
