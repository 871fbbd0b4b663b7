-- Outside data sources by the API they serve (data_forapi) and kind (data_type). webGanShen_SYSY: the merged
-- liver/gallbladder report web API; data_type 3 holds its host:port and basic-authentication sign-in, data_type 1
-- its file share. Both point at this machine (the API's stand-in, stubs/WebApi/GanZhenApiServer.cs).
insert into jb_datasource(datasource_id, data_forapi, data_type, data_path, data_user, data_pwd, memo) values (1, 'webGanShen_SYSY', 3, '127.0.0.1:18096', 'ganzhen', 'ganzhen', '肝胆合并报表接口');
insert into jb_datasource(datasource_id, data_forapi, data_type, data_path, data_user, data_pwd, memo) values (2, 'webGanShen_SYSY', 1, '//127.0.0.1/report', '', '', '肝胆合并报表共享目录');
