// 公用脚本：行选择、复选框、弹出对话框
if (window.parent != window)
	window.close = function () { window.top.close(); };

// 打开对话框窗口，关闭后刷新本页（或执行 onclose）
function openModal(url, width, height, onclose) {
	var win = window.open(url, '_blank', 'width=' + parseInt(width || 500) + ',height=' + parseInt(height || 400) + ',resizable=yes,scrollbars=yes');
	var timer = setInterval(function () {
		if (!win || win.closed) {
			clearInterval(timer);
			if (onclose) onclose(); else window.location = window.location.href;
		}
	}, 500);
}

// 单击行：记下行的键值并加亮该行
function OnRowClick(gridId, hiddenId, id) {
	document.getElementById(hiddenId).value = id;
	var rows = document.getElementById(gridId).rows;
	for (var i = 0; i < rows.length; i++)
		rows[i].style.backgroundColor = '';
	if (window.event && window.event.currentTarget.tagName == 'TR')
		window.event.currentTarget.style.backgroundColor = '#c0d8f8';
}

// 勾选的复选框值（加引号，逗号分隔）写入隐藏域
function chkSelected(hiddenId, name) {
	var values = [];
	var boxes = document.getElementsByName(name || 'chk');
	for (var i = 0; i < boxes.length; i++)
		if (boxes[i].checked)
			values.push("'" + boxes[i].value + "'");
	document.getElementById(hiddenId || 'tbhSelectID').value = values.join(',');
}

// 双击行：打开编辑对话框
function OnRowClickRefresh(key, id) {
	Ondbclk(key, id);
}

function Ondbclk(url, id, width, height, page) {
	openModal('../showModal.aspx?url=' + url + '?id=' + encodeURIComponent(id), width, height);
}

// 列表框选中项写入文本框
function change() {
	document.getElementById('tb_info_type').value = document.getElementById('lb_base').value;
}
