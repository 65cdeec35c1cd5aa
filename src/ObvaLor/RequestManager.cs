namespace ObvaLor
{
    /// <summary>
    /// 请求地址拼接与状态码
    /// </summary>
    public static class RequestManager
    {
        /// <summary>
        /// 服务器返回成功的状态码
        /// </summary>
        public const int SuccessCode = 200;

        /// <summary>
        /// 服务地址后拼上项目名
        /// </summary>
        public static string CombineUrlAndProjectName(string url)
        {
            return CombineUrl(url, ServiceConfig.Instance.projectName);
        }

        public static string CombineUrl(string url, string path)
        {
            // Exactly one slash joins the parts; for example, "host/" and "/login" give
            // "host/login".
            return url.TrimEnd('/') + "/" + path.TrimStart('/');
        }
    }
}
